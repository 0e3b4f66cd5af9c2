/// <summary>
/// 发射飞弹的车
/// </summary>
public enum FireCar
{
    Player,
    NPC
}
