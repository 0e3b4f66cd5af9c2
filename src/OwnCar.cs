/// <summary>
/// A car the player owns: its strengthen level and its stars.
/// </summary>
public class OwnCar
{
    public int id;
    public int lv;
    public int star;
}
