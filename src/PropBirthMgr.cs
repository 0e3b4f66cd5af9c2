/// <summary>
/// 道具出生管理器; Manager.Init starts it through Initialize.
/// </summary>
public class PropBirthMgr : ManagerBase
{
    public static readonly PropBirthMgr Instance = new PropBirthMgr();

    public void Initialize()
    {
        Init();
    }
}
