/// <summary>
/// 路段类型: 直道, 左弯, 右弯
/// </summary>
public enum RoadType
{
    Straight,
    TurnLeft,
    TurnRight
}
