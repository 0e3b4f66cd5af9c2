/// <summary>
/// 怪物类型, the Type column of the Monster table.
/// </summary>
public enum MosterType
{
	Normal = 1,		//普通怪
	Elite = 2,		//精英怪
	Boss = 3		//boss
}
