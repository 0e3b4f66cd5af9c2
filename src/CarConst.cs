/// <summary>
/// 车的常量
/// </summary>
public class CarConst
{
    /// <summary>
    /// NPC车尾的超车触发盒的名字
    /// </summary>
    public const string OverTakeBox = "OverTakeBox";
}
