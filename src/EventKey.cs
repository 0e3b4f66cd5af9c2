/// <summary>
/// Names of the events sent through EventManager.
/// </summary>
public class EventKey
{
    /// <summary>
    /// EventManager matches on these string values, so two constants with the same text would share
    /// their handlers. A sender and a listener must use the same value.
    /// </summary>
    public const string LoadAsset = "LoadAsset";                        // 资源加载阶段完成
    public const string BuffStart = "BuffStart";
    public const string BuffEnd = "BuffEnd";
    public const string CollideRoadSideEnter = "CollideRoadSideEnter";
    public const string CollideRoadSideExit = "CollideRoadSideExit";
    public const string ShowDriftStatus = "ShowDriftStatus";
    public const string GKReward = "GKReward";                          // 关卡结算
    public const string AccountInfo = "AccountInfo";                    // 结算结果
    public const string PlayGKVideo = "PlayGKVideo";
}
