/// <summary>
/// 比赛中头顶提示的类型
/// </summary>
public enum RaceMissileType
{
    Goodbye,
    Weak,
    Hit,
    Block,
    Warning,
    SpeedCut,
    SpeedUp
}
