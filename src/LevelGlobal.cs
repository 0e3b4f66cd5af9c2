/// <summary>
/// Where the progress stands on the world map, and the chapter lookup of a level.
/// </summary>
public class LevelGlobal
{
    public class GKPos
    {
        public int chapterSeq = 1;
        public int levelSeq = 1;

        public void Set(int pChapterSeq, int pLevelSeq)
        {
            chapterSeq = pChapterSeq;
            levelSeq = pLevelSeq;
        }
    }

    /// <summary>
    /// Chapter and level sequence of the furthest unlocked level.
    /// </summary>
    public static GKPos lastestGKPos = new GKPos();

    /// <summary>
    /// The chapter holding the level, null for an unknown id.
    /// </summary>
    public static MapChapter GetChapter(int pLevelId)
    {
        Level lv = CsvTable<Level>.GetRow(pLevelId);
        if (lv == null)
            return null;
        MapChapter chapter;
        ChapterManager.Instance.chapters.TryGetValue(lv.Chapter, out chapter);
        return chapter;
    }
}
