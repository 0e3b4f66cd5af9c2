/// <summary>
/// An item a level can drop, with its star grade (cup).
/// </summary>
public class DropItem
{
    public int id;
    public int cup;

    public DropItem(int pId, int pCup)
    {
        id = pId;
        cup = pCup;
    }
}
