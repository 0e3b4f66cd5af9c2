/// <summary>
/// A callback with no arguments and no return value; the caller decides when it runs.
/// </summary>
public delegate void RefleshNoticeScroll();
