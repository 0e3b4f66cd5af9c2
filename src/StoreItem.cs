/// <summary>
/// 商店道具 (StoreItem.csv). Name is a MulLan text id; Cost is the price in fen.
/// </summary>
public class StoreItem
{
    public int ID;
    public int Name;
    public string Description;
    public int Cost;
}
