/// <summary>
/// Base of the managers that Manager.Init starts; subclasses override Init and Release and call
/// base first.
/// </summary>
public class ManagerBase
{
    public virtual void Init()
    {
    }

    public virtual void Release()
    {
    }
}
