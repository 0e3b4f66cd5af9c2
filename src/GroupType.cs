/// <summary>
/// Asset groups unloaded together; the values are those of AssetGroup.
/// </summary>
public enum GroupType
{
	Monster = AssetGroup.Monster	//FOA怪物资源
}
