using System.Collections.Generic;

/// <summary>
/// What the level intro shows of one level: its place, type, goal, suggested power and drops.
/// </summary>
public class LevelNeed
{
    public int id;
    public string name;
    /// <summary>
    /// Null until a level is loaded.
    /// </summary>
    public GKInfo gk;
    public bool isRace;
    public int chapterSeq;
    public int lvSeq;
    public string raceType;
    public string baseGoal;
    public int suggest;
    public List<DropItem> dropItems = new List<DropItem>();

    public void Load(int pId)
    {
        Level lv = CsvTable<Level>.GetRow(pId);
        id = pId;
        gk = GKManager.GetGKObject(pId);
        name = lv.Name;
        isRace = lv.IsRace == 1;
        chapterSeq = lv.Chapter;
        lvSeq = ChapterManager.Instance.chapters[lv.Chapter].GetGkIndex(pId);
        raceType = lv.RaceType;
        baseGoal = lv.Goal;
        suggest = lv.Suggest;

        dropItems.Clear();
        if (lv.Drops != null)
        {
            for (int i = 0; i < lv.Drops.Length; i++)
            {
                int cup = lv.DropCups != null && i < lv.DropCups.Length ? lv.DropCups[i] : 0;
                dropItems.Add(new DropItem(lv.Drops[i], cup));
            }
        }
    }
}
