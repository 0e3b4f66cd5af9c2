/// <summary>
/// A driver the player owns and her level.
/// </summary>
public class OwnGirl
{
    public int id;
    public int lv;
}
