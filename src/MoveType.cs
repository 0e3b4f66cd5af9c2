/// <summary>
/// 横向移动方向
/// </summary>
public enum MoveType
{
    Left,
    Right
}
