/// <summary>
/// 商店: curItemId is the StoreItem being bought.
/// </summary>
public class UISellHub : UIBase
{
    public static UISellHub Store
    {
        get { return UIManager.GetUI<UISellHub>(true); }
    }

    public int curItemId = 1;

    public StoreItem getCurItem()
    {
        return CsvTable<StoreItem>.GetRow(curItemId);
    }
}
