/// <summary>
/// 飞弹锁定的目标
/// </summary>
public enum MissileLockType
{
    none,
    player,
    npc
}
