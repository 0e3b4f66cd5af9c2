/// <summary>
/// NPC的AI类型
/// </summary>
public enum NAType
{
    None,
    Elude,
    Block,
    Pursue,
    Race
}
