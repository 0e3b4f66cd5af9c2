/// <summary>
/// 场景中带ObjectData的对象类型
/// </summary>
public enum ObjectType
{
    Npc,
    Monster
}
