/// <summary>
/// 加密管理器; Manager.Init starts it.
/// </summary>
public class EncryptManager : ManagerBase
{
    public static readonly EncryptManager Instance = new EncryptManager();
}
