/// <summary>
/// 场景加载; Manager.Init starts it.
/// </summary>
public class SceneLoad : ManagerBase
{
    public static readonly SceneLoad Instance = new SceneLoad();
}
