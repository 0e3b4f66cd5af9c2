/// <summary>
/// Where an item drops: chapter and level sequence, and the race type text.
/// </summary>
public class DropPlace
{
    public int chapter;
    public int level;
    public string race;
}
