/// <summary>
/// CG动画管理器; Manager.Init starts it.
/// </summary>
public class CGManager : ManagerBase
{
    public static readonly CGManager Instance = new CGManager();
}
