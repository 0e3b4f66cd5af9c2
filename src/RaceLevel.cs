/// <summary>
/// The level chosen on the world map.
/// </summary>
public class RaceLevel
{
    public static readonly LevelNeed Need = new LevelNeed();
}
