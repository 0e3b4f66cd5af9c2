/// <summary>
/// 车的等级
/// </summary>
public enum CarLevel
{
    C,
    B,
    A,
    S
}
