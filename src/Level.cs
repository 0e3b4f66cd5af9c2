/// <summary>
/// Row of the Level table: one level of a chapter. Levels of a chapter are ordered by ID, and IDs
/// grow along the progress (chapter 1's levels come before chapter 2's).
/// </summary>
public class Level
{
    public int ID;
    public int Chapter;
    public string Name;
    /// <summary>
    /// 1 a race level, 0 a story level.
    /// </summary>
    public int IsRace;
    public string RaceType;
    public string Goal;
    /// <summary>
    /// 建议战力
    /// </summary>
    public int Suggest;
    /// <summary>
    /// 1 when the level is a boss war.
    /// </summary>
    public int War;
    public int[] Drops;
    /// <summary>
    /// Star grade of each drop, same order as Drops.
    /// </summary>
    public int[] DropCups;
    public int[] StoryId;
}
