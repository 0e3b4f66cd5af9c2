/// <summary>
/// A prop in the pack: how many are held and whether it is used by itself at the start of a race.
/// </summary>
public class PackProp
{
    public int id;
    public int count;
    public bool isAutoUsing;
}
