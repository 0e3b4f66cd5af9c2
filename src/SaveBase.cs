/// <summary>
/// Base of the saved data blocks; Save calls Init on a fresh block before filling it from the file.
/// </summary>
public class SaveBase
{
    public virtual void Init()
    {
    }
}
