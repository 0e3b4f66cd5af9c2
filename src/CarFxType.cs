/// <summary>
/// 车身特效: 直行, 漂移
/// </summary>
public enum CarFxType
{
    Straight,
    Drift
}
