using System.Collections.Generic;

/// <summary>
/// One chapter of the world map: its levels in ID order. The indexer is 0-based, while
/// GetGkIndex gives the 1-based sequence of a level.
/// </summary>
public class MapChapter
{
    public int ID;

    private List<Level> m_Levels = new List<Level>();

    public MapChapter(int pId)
    {
        ID = pId;
    }

    public int gkCount
    {
        get { return m_Levels.Count; }
    }

    public Level this[int pIndex]
    {
        get { return m_Levels[pIndex]; }
    }

    public void Add(Level pLevel)
    {
        m_Levels.Add(pLevel);
        m_Levels.Sort((a, b) => a.ID.CompareTo(b.ID));
    }

    /// <summary>
    /// 1-based sequence of the level in this chapter, 0 when it isn't here.
    /// </summary>
    public int GetGkIndex(int pLevelId)
    {
        for (int i = 0; i < m_Levels.Count; i++)
        {
            if (m_Levels[i].ID == pLevelId)
                return i + 1;
        }
        return 0;
    }
}
