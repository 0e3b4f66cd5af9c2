/// <summary>
/// 场景管理器; Manager.Init starts it.
/// </summary>
public class SceneManager : ManagerBase
{
    public static readonly SceneManager Instance = new SceneManager();
}
