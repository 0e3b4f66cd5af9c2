/// <summary>
/// 关卡信息: one level's unlock state and what the player did in it this run.
/// </summary>
public class GKInfo
{
    public int id;
    public Level level;

    /// <summary>
    /// Drift length counted in the level.
    /// </summary>
    public int curCount;
    public int driftTotal;
    public int hitNpc;

    public GKInfo(int pId)
    {
        id = pId;
        level = CsvTable<Level>.GetRow(pId);
    }

    /// <summary>
    /// Unlocked: levels up to the furthest one reached are playable.
    /// </summary>
    public bool active
    {
        get { return level != null && id <= ChapterManager.Instance.lastPlayed; }
    }

    public void Reset()
    {
        curCount = 0;
        driftTotal = 0;
        hitNpc = 0;
    }

    /// <summary>
    /// Adds a drift step to the level being played.
    /// </summary>
    public static void AddDrift(int pStep)
    {
        GKInfo cur = GKManager.CurGKObject();
        if (cur != null)
            cur.driftTotal += pStep;
    }
}
