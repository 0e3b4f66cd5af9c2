/// <summary>
/// 解锁管理器; Manager.Init starts it.
/// </summary>
public class UnlockManager : ManagerBase
{
    public static readonly UnlockManager instance = new UnlockManager();
}
