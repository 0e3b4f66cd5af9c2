/// <summary>
/// 物品管理器; Manager.Init starts it.
/// </summary>
public class ItemManager : ManagerBase
{
    public static readonly ItemManager Instance = new ItemManager();
}
