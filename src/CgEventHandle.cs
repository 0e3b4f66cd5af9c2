/// <summary>
/// Parameterless callback that CgAnim invokes when an animation step starts.
/// </summary>
public delegate void CgEventHandle();
