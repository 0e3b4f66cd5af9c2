/// <summary>
/// 任务管理器; Manager.Init starts it.
/// </summary>
public class TaskMgr : ManagerBase
{
    public static readonly TaskMgr Instance = new TaskMgr();
}
