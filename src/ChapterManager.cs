using System.Collections.Generic;

/// <summary>
/// 章节管理: the chapters built from the Level table, keyed by chapter sequence (1, 2...).
/// </summary>
public class ChapterManager : ManagerBase
{
    private static ChapterManager m_Instance;
    public static ChapterManager Instance
    {
        get
        {
            if (m_Instance == null)
                m_Instance = new ChapterManager();
            return m_Instance;
        }
    }

    public Dictionary<int, MapChapter> chapters = new Dictionary<int, MapChapter>();

    /// <summary>
    /// The furthest level reached (the one the player will play), or the first level when nothing
    /// is saved yet.
    /// </summary>
    public int lastPlayed
    {
        get
        {
            int id = UIMap.GetLastestLevelByCal();
            if (LevelGlobal.GetChapter(id) == null && chapters.ContainsKey(1))
                id = chapters[1][0].ID;
            return id;
        }
    }

    public override void Init()
    {
        base.Init();
        chapters.Clear();
        foreach (Level lv in CsvTable<Level>.GetTable().Values)
        {
            MapChapter chapter;
            if (!chapters.TryGetValue(lv.Chapter, out chapter))
            {
                chapter = new MapChapter(lv.Chapter);
                chapters.Add(lv.Chapter, chapter);
            }
            chapter.Add(lv);
        }

        int lastest = lastPlayed;
        MapChapter cur = LevelGlobal.GetChapter(lastest);
        if (cur != null)
            LevelGlobal.lastestGKPos.Set(cur.ID, cur.GetGkIndex(lastest));
    }

    /// <summary>
    /// Level of 1-based sequence pLevelSeq in chapter pChapterSeq.
    /// </summary>
    public Level Get(int pChapterSeq, int pLevelSeq)
    {
        return chapters[pChapterSeq][pLevelSeq - 1];
    }

    /// <summary>
    /// The last unlocked level of the chapter; the chapter's first level when none is.
    /// </summary>
    public int GetLastestGKInChapter(int pChapterSeq)
    {
        MapChapter chapter = chapters[pChapterSeq];
        int id = chapter[0].ID;
        for (int i = 0; i < chapter.gkCount; i++)
        {
            if (GKManager.GetGKObject(chapter[i].ID).active)
                id = chapter[i].ID;
        }
        return id;
    }
}
