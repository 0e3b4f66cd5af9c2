/*
 * Controls the chapter map: the shown chapter curChapter, the chapter arrows, the selected level
 * playingLv, and the selection box kept in the static focus. OnLoad wires the arrows and
 * chapterDetail's selectLevel and loaded events; OnShow picks curChapter from focus.id or the last
 * played level, and OnEnable loads that chapter, calling AutoFocusOnLevel itself when Load returns
 * false. Selecting a level loads RaceLevel.Need and refreshes intro and storyEntry. UnlockNext and
 * GoTo point focus at another level, possibly in another chapter.
 */
using UnityEngine;
using Nightmare;

/// <summary>
/// 世界地图
/// </summary>
public class UIMap : UIBase
{
    public GameObject btnLeft;
    public GameObject btnRight;

    private int chapterCount = 0;

    public MapChapterDetail chapterDetail;
    public UILevelIntro intro;

    /// <summary>
    ///  正在游玩的关卡
    /// </summary>
    private MapLevelBase playingLv = null;

    private int finalGK = 0;

    public Transform selectBox;

    public StoryEntry storyEntry;

    public RestartTween restart;

    private bool isCached = false;

    private int curChapter = 1;

    public int CurChapter
    {
        get { return curChapter; }
        private set { curChapter = value; }
    }

    /// <summary>
    /// Created in OnLoad with id -1, or by GoTo when it runs while focus is still null.
    /// </summary>
    public static Focus focus { get; private set; }


    // 下一关
    private int next = 0;

    /// <summary>
    /// Last positive id given to any Focus; GoTo seeds a new Focus with it.
    /// </summary>
    public static int focusGKID = 0;
    #region 函数

    public static int GetLastestLevelByCal() {
        // Returns the stored willPlayingLevel, which SetWillPlayingLevel only ever raises.
        return Save.GetMapData().willPlayingLevel;
    }

    public override void OnLoad(){
        base.OnLoad();

        UIEventListener.Get(btnLeft).onClick += OnPrev;
        UIEventListener.Get(btnRight).onClick += OnNext;

        var chapters = ChapterManager.Instance.chapters;
        chapterCount = chapters.Count;

        // Unselects the previous level before selecting the new one and moving the box onto it.
        chapterDetail.selectLevel += (lv) =>
        {
            if (playingLv != null)
                playingLv.Selected(false);
            OnLevelSelected(lv);
            focus.On(lv);
        };
        chapterDetail.loaded += AutoFocusOnLevel;

        if (restart == null)
            restart = GetComponent<RestartTween>();

        // Id -1 makes the first OnShow take the last played level.
        focus = new Focus(selectBox, -1);
    }

    private void AutoFocusOnLevel()
    {
        focus.isVisible = true;
        focus.AutoOn(this);

        chapterDetail.PlayUnlockEffect();
    }

    void OnPlayStory()
    {
        StoryPlayer.instance.Play();
    }

    public void OnLevelSelected(MapLevelBase cur, bool forceUpdate = false)
    {
        cur.Selected(true);
        // Reselecting the same level only calls Selected(true); a new id or forceUpdate reloads
        // the intro.
        if (forceUpdate || playingLv == null || playingLv.id != cur.id)
        {
            playingLv = cur;
            OnUpdateIntro(playingLv);
        }
    }

    private void OnUpdateIntro(MapLevelBase level)
    {
        RaceLevel.Need.Load(playingLv.id);
        intro.Show(RaceLevel.Need);
        // Race levels pass null, which reverses the story entry's tween or hides it; other levels
        // attach it under the level's name label.
        storyEntry.Show(RaceLevel.Need.isRace ? null : level.lbName);
    }

    /// <summary>
    /// Editor-only: calls are removed in other builds, leaving maxCount as passed. Sets it to the
    /// largest gkCount.
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    private void GetMaxLevelCountInChapters(ref int maxCount)
    {
        var chapters = ChapterManager.Instance.chapters;

        maxCount = 0;
        foreach (var data in chapters)
        {
            int count = data.Value.gkCount;
            if (count >= maxCount)
                maxCount = count;
        }
    }

    private void OnPrev(GameObject btn)
    {
        Flip(-1);
    }

    private void OnNext(GameObject btn)
    {
        Flip(1);
    }
    #endregion

    private void Flip(int offset)
    {
        // Not bounded here; the arrows shown by UpdateArrows limit flips to chapter 1 through the
        // latest reached chapter.
        curChapter += offset;
        UpdateArrows();

        focus.isVisible = false;

        // 选择上一次最顶层的那个关卡
        focus.id = ChapterManager.Instance.GetLastestGKInChapter(curChapter);
        print("Flip level id=" + focus.id);
        RefleshChapter();
    }

    public void UpdateArrows()
    {
        // E.g. with the latest level in chapter 3, chapter 2 shows both arrows and chapter 3 only
        // the left one.
        bool canFlipRight = curChapter < LevelGlobal.lastestGKPos.chapterSeq;

        if (curChapter == 1)
        {
            btnLeft.SetActive(false);
            btnRight.SetActive(canFlipRight);
        }
        else if (curChapter == chapterCount)
        {
            btnLeft.SetActive(true);
            btnRight.SetActive(canFlipRight);
        }
        else
        {
            btnLeft.SetActive(true);
            btnRight.SetActive(canFlipRight);
        }
    }

    /// <summary>
    /// Moves curChapter forward to the focused level's chapter, e.g. after UnlockNext crossed from
    /// chapter 1 into chapter 2; it never moves backward.
    /// </summary>
    private bool isWillJumpNextChapter()
    {
        MapChapter nextChapter = LevelGlobal.GetChapter(focus.id);
        if (nextChapter != null && curChapter < nextChapter.ID)
        {
            curChapter = nextChapter.ID;
            return true;
        }
        return false;
    }

    public override void OnShow(){
        base.OnShow();

        // An unset id (first show, Focus built with -1) falls back to the last played level; an id
        // with no chapter falls back to chapter 1.
        if (focus.id <= 0)
        {
            focus.id = ChapterManager.Instance.lastPlayed;
            MapChapter lastest_chapter = LevelGlobal.GetChapter(focus.id);
            if (lastest_chapter == null)
            {
                print("不存在的关卡: " + focus.id);
                curChapter = 1;
            }
            else
            {
                curChapter = lastest_chapter.ID;
            }

        }
        else
        {
            isWillJumpNextChapter();
        }

        UpdateArrows();
    }

    void OnEnable()
    {
        if (curChapter <= 0) {
            curChapter = 1;
        }


        // When Load returns false, AutoFocusOnLevel runs here; otherwise it is left to the loaded
        // event wired in OnLoad.
        bool isAutoFousLv = chapterDetail.Load(curChapter);
        if ( !isAutoFousLv) {
            AutoFocusOnLevel();
        }

        // 引导检查
        Tutorial.instance.Enter(this);
    }

    private void Reflesh()
    {
        chapterDetail.Reflesh();
    }

    void OnDisable()
    {
        focus.isVisible = false;
        Tutorial.instance.Leave(this);
    }

    private void RefleshChapter()
    {
        chapterDetail.Load(curChapter);
    }

    #region 自动解锁关卡
    public static void SetWillPlayingLevel(int id)
    {
        // Only raises the stored value: with 12 stored, id 9 leaves 12.
        int lastest_quick = Save.GetMapData().willPlayingLevel;
        if ( id > lastest_quick ) {
            Save.GetMapData().willPlayingLevel = id;
        }
        
    }

    public static int getNextLevelIdByCurId() {
        int cur_id = RaceLevel.Need.id;
        ChapterManager gkCp = ChapterManager.Instance;
        Level cur_lv = CsvTable<Level>.GetRow(cur_id);
        int chapter_seq = cur_lv.Chapter;
        MapChapter chapter = gkCp.chapters[chapter_seq];
        // next_seq is the GetGkIndex result plus one, read back through the zero-based indexer as
        // next_seq - 1; e.g. index 10 of a 10-level chapter gives 11, which wraps to the next
        // chapter's chapter[0].
        int next_seq = chapter.GetGkIndex(cur_id) + 1;
        if (next_seq > chapter.gkCount)
        {
            // If it's the Top of chapter, go to next chapter
            next_seq = 1;
            chapter_seq += 1;
            chapter = gkCp.chapters[chapter_seq];
        }
        return chapter[next_seq - 1].ID;
    }

    public int UnlockNext(bool isRefleshMap = true)
    {
        int next_id = -1;

        ChapterManager gkCp = ChapterManager.Instance;

        // finalGK is computed once, as the last level of chapter chapterCount, chapters being
        // keyed by sequence.
        if (finalGK == 0)
        {
            int lastChapterSeq = chapterCount;//方便增加章节
            MapChapter lastChapter = gkCp.chapters[lastChapterSeq];
            finalGK = lastChapter[lastChapter.gkCount - 1].ID;
        }

        int cur_id = RaceLevel.Need.id;
        // At the final level nothing unlocks and -1 is returned.
        bool isFinalChapter = (cur_id == finalGK); // 最终章

        if (!isFinalChapter)
        {
            int next_id2GoTo = 0;
            Level cur_lv = CsvTable<Level>.GetRow(cur_id);
            int chapter_seq = cur_lv.Chapter;
            MapChapter chapter = gkCp.chapters[chapter_seq];
            int next_seq = chapter.GetGkIndex(cur_id) + 1;
            if (next_seq > chapter.gkCount)
            {
                // If it's the Top of chapter, go to next chapter
                next_seq = 1;
                chapter_seq += 1;
                chapter = gkCp.chapters[chapter_seq];
            }
            next_id2GoTo = chapter[next_seq - 1].ID;

            // Pointing focus at the next level lets OnShow move to its chapter through
            // isWillJumpNextChapter.
            focus.id = next_id2GoTo;

            // Only a level not yet active records the unlock for chapterDetail and advances
            // lastestGKPos, which the right arrow depends on; SetGKActive runs either way.
            if (!GKManager.GetGKObject(next_id2GoTo).active)
            {
                chapterDetail.unlockID = next_id2GoTo;
                chapterDetail.isForceReflesh = isRefleshMap;
                LevelGlobal.lastestGKPos.Set(chapter_seq, next_seq);
                print("解锁关卡");
            }
            GKManager.SetGKActive(next_id2GoTo);
            next_id = next_id2GoTo;
        }

        return next_id;
    }
    #endregion

    public void GoTo(int chapterSeq, int levelSeq)
    {
        ChapterManager cp = ChapterManager.Instance;
        Level level = cp.Get(chapterSeq, levelSeq);

        curChapter = chapterSeq;
        UpdateArrows();
        isShowDropNow = true;
        if (focus == null)
            focus = new Focus(selectBox, focusGKID);
        focus.id = level.ID;
        // If the map is already on screen, the chapter reloads in place; otherwise a forced
        // refresh is flagged and the UI switches to Chapters.
        bool isShowing = InShowing();
        if (isShowing)
        {
            chapterDetail.Load(curChapter);
        }
        else
        {
            chapterDetail.isForceReflesh = true;
            UIChange.instance.ChangeTo("Chapters");
        }
    }

    private bool isShowDropNow = false;

    public class Focus
    {
        private int mID = 0;
        public int id
        {
            get { return mID; }
            set
            {
                mID = value;
                // Only positive ids reach focusGKID, so -1 or 0 leave the last real focus in
                // place.
                if (value > 0)
                {
                    focusGKID = value;
                }
            }
        }

        private Transform box = null;
        private Transform boxParent = null;
        private GameObject boxObj;
        private Holoville.HOTween.Tweener floatAnim;

        public bool isVisible
        {
            get { return boxObj.activeSelf; }
            set { boxObj.SetActive(value); }
        }

        public Focus(Transform selectBox, int id = 0)
        {
            box = selectBox;
            boxObj = box.gameObject;
            boxParent = box.parent;
            this.id = id;
            // Bobs the box 10 units up and back forever, relative to its position; it stays paused
            // until On.
            floatAnim = Holoville.HOTween.HOTween.To(
                box, 0.6f,
                    new Holoville.HOTween.TweenParms().Prop("localPosition", Vector3.up * 10, true)
                        .AutoKill(false)
                        .Ease(Holoville.HOTween.EaseType.EaseInSine)
                        .Loops(-1, Holoville.HOTween.LoopType.Yoyo)
            );
            floatAnim.Pause();
        }

        public void AutoOn(UIMap map)
        {
            bool show = true;
            if (id > 0)
            {
                MapLevelBase next = map.chapterDetail[id];
                show = next != null;
                if (show)
                {
                    // forceUpdate refreshes the intro even when this level is already playingLv.
                    map.OnLevelSelected(next, true);
                    On(next);
                }
            }
            else
            {
                show = false;
            }
            // A missing or non-positive id hides the box.
            isVisible = show;
        }

        public void On(MapLevelBase level)
        {
            // Paused while the box is reparented and placed 70 units above the level, then
            // restarted; assigning id also updates focusGKID.
            floatAnim.Pause();
            box.parent = level.transform;
            box.localPosition = Vector3.up * 70;
            floatAnim.Restart();

            id = level.id;
        }
    }
}
