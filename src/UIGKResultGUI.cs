/// <summary>
/// 关卡结算界面
/// </summary>
public class UIGKResultGUI : UIBase
{
    /// <summary>
    /// Grade of a level's result, from no reward up to three stars.
    /// </summary>
    public enum GKRewardLevel
    {
        None = 0,
        One = 1,
        Two = 2,
        Three = 3,
    }
}
