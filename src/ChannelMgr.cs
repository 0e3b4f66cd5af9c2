/// <summary>
/// 渠道管理器; Manager.Init starts it.
/// </summary>
public class ChannelMgr : ManagerBase
{
    public static readonly ChannelMgr Instance = new ChannelMgr();
}
