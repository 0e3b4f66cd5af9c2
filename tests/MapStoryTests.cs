/*
 * Drives the chapter map, the story and tutorial system, and the parts bag and fusion screen
 * through a started game. OpenMap sets the reached level before ChapterManager.Init, then switches
 * to the Chapters screen and waits three frames. Tap sends OnClick and waits the same three
 * frames, so each assert sees the screen after its handlers and a short settle. Level ids follow
 * chapter * 100 + position (103 is chapter 1's third level, 201 chapter 2's first), which the
 * arrow and unlock tests rely on. Bag prints the bag as "id x count" entries in list order for
 * compact checks.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MapStoryTests
{
    static UIMap OpenMap(int pReached)
    {
        GameRun.StartGame();
        // As a save reached that far when the game starts.
        GKManager.SetGKActive(pReached);
        // Runs after SetGKActive, so the chapters are built from the level just set as reached.
        ChapterManager.Instance.Init();
        return ChangeToMap();
    }

    static UIMap ChangeToMap()
    {
        UIChange.instance.ChangeTo("Chapters");
        EngineLoop.RunFrames(3);
        return UIManager.GetUI<UIMap>();
    }

    static void Tap(GameObject go)
    {
        go.SendMessage("OnClick");
        EngineLoop.RunFrames(3);
    }

    static string Arrows(UIMap map)
    {
        // "<2" means chapter 2 with only the back arrow showing; "1>" means chapter 1 with only
        // the forward arrow.
        return (map.btnLeft.activeSelf ? "<" : "") + map.CurChapter + (map.btnRight.activeSelf ? ">" : "");
    }

    [Fact]
    public void MapShowsLastPlayedLevelAndFillsIntro()
    {
        // Nothing reached: the focus is level 101, and the select box sits in node Lv1 and moves
        // over the next frames.
        UIMap map = OpenMap(0);
        Assert.Equal(101, UIMap.focus.id);
        Assert.Equal("Lv1", map.selectBox.parent.name);
        float y = map.selectBox.localPosition.y;
        EngineLoop.RunFrames(5);
        Assert.NotEqual(y, map.selectBox.localPosition.y);
        MapLevelBase[] nodes = map.chapterDetail.nodes;
        Assert.Equal("新手试炼", nodes[0].lbName.text);
        Assert.True(nodes[2].locks.activeSelf);
        Assert.Equal("100(当前0)", map.intro.lbSuggest.text);
        Assert.Equal(2, map.intro.layout.container.GetComponentsInChildren<StarIcon>().Length);

        // Tapping the locked third node still selects it, and the intro switches to its sequence,
        // chapter image, suggestion and one star.
        Tap(nodes[2].gameObject);
        Assert.Equal(103, RaceLevel.Need.id);
        Assert.True(nodes[2].select.activeSelf);
        Assert.Equal("1", map.intro.lbLevelSeq.text);
        Assert.Equal("Di1Zhang", map.intro.imgChapterSeq.spriteName);
        Assert.Equal("200(当前0)", map.intro.lbSuggest.text);
        Assert.Equal(1, map.intro.layout.container.GetComponentsInChildren<StarIcon>().Length);

        Transform back = map.chapterDetail.transform;
        // A leftward drag moves both the background and the level strip to negative x.
        back.gameObject.SendMessage("OnDrag", new Vector2(-200, 0));
        Assert.True(back.localPosition.x < 0);
        Assert.True(map.chapterDetail.scroll.levels.localPosition.x < 0);
        // Jumping to the last level stops the map at its end (2000 - 800); a drag then goes on from there.
        map.chapterDetail.scroll.JumpToLv(nodes[3].transform);
        Assert.Equal(-1200f, back.localPosition.x, 3);
        // From -1200, a drag of 40 moves the map by 120, to -1080.
        back.gameObject.SendMessage("OnDrag", new Vector2(40, 0));
        Assert.Equal(-1080f, back.localPosition.x, 3);
    }

    [Fact]
    public void ArrowsPageChaptersBetweenFirstAndLast()
    {
        // Reached 201 opens chapter 2; left goes to chapter 1 and its last reached level 104, and
        // right comes back to 201.
        UIMap map = OpenMap(201);
        Assert.Equal("<2", Arrows(map));
        Assert.Equal(201, RaceLevel.Need.id);
        Tap(map.btnLeft);
        Assert.Equal("1>", Arrows(map));
        Assert.Equal(104, RaceLevel.Need.id);
        Tap(map.btnRight);
        Assert.Equal("<2", Arrows(map));
        Assert.Equal(201, RaceLevel.Need.id);
        // GoTo(chapter 1, position 3) selects 103 after three frames.
        map.GoTo(1, 3);
        EngineLoop.RunFrames(3);
        Assert.Equal("1>", Arrows(map));
        Assert.Equal(103, RaceLevel.Need.id);
    }

    [Fact]
    public void UnlockNextCrossesToNextChapterAndKeepsProgressForward()
    {
        UIMap map = OpenMap(104);
        Assert.Equal(104, RaceLevel.Need.id);
        // From 104 the next level is 201, in the next chapter, and both the save and the latest
        // position move to chapter 2.
        Assert.Equal(201, map.UnlockNext());
        Assert.Equal(201, Save.GetMapData().willPlayingLevel);
        Assert.Equal(2, LevelGlobal.lastestGKPos.chapterSeq);

        UIChange.instance.ChangeTo("Main");
        EngineLoop.RunFrames(2);
        // Reopening the map shows chapter 2 with its first node unlocked and playing the unlock
        // effect.
        ChangeToMap();
        Assert.Equal("<2", Arrows(map));
        MapLevelBase first = map.chapterDetail.nodes[0];
        Assert.Equal(201, RaceLevel.Need.id);
        Assert.False(first.locks.activeSelf);
        Assert.True(first.unlockFx.activeSelf);

        // From 101 the next is 102, but the saved level stays 201 and never moves back. From 203
        // there is no next, and the call returns -1.
        RaceLevel.Need.Load(101);
        Assert.Equal(102, map.UnlockNext());
        Assert.Equal(201, Save.GetMapData().willPlayingLevel);
        RaceLevel.Need.Load(203);
        Assert.Equal(-1, map.UnlockNext());
    }

    [Fact]
    public void GoAndStoryButtonsStartRaceOrStoryLevel()
    {
        GameRun.StartGame();
        GKManager.SetGKActive(102);
        ChapterManager.Instance.Init();
        // As in a new process: no level loaded before the map's chapter loads on its first frame.
        RaceLevel.Need.gk = null;
        UIChange.instance.ChangeTo("Chapters");
        UIMap map = UIManager.GetUI<UIMap>();
        GameObject go = map.intro.transform.Find("BtnGo").gameObject;
        // Go with no level selected only shows the notify message.
        Tap(go);
        Assert.True(UIManager.Instance.GetUI("UINotify").InShowing());
        Assert.Equal("请您先选中一个需要进入的关卡。", UIManager.GetUI<UINotify>().lbMsg.text);

        // Selecting the first node and pressing Go opens Ready in Normal mode.
        Tap(map.chapterDetail.nodes[0].gameObject);
        Tap(go);
        Assert.True(UIManager.Instance.GetUI("UIReady").InShowing());
        Assert.Equal(GameType.Normal, UIGame.gt);

        // The map itself shows the story button on a story level's node, and shrinks it away on a race level.
        ChangeToMap();
        Assert.False(map.storyEntry.isVisible);
        Tap(map.chapterDetail.nodes[1].gameObject);
        Assert.True(map.storyEntry.isVisible);
        Assert.Equal(map.chapterDetail.nodes[1].lbName.transform, map.storyEntry.transform.parent);
        Assert.Equal("初遇", map.storyEntry.lbName.text);
        // Forty frames let the story button finish scaling in to one, or out to zero after a race
        // node is chosen.
        EngineLoop.RunFrames(40);
        Assert.Equal(Vector3.one, map.storyEntry.transform.localScale);
        Tap(map.chapterDetail.nodes[0].gameObject);
        EngineLoop.RunFrames(40);
        Assert.Equal(Vector3.zero, map.storyEntry.transform.localScale);
        Tap(map.chapterDetail.nodes[1].gameObject);
        // Clicking the story button shows the guide UI and the dialogue, enters the story two
        // frames later and hides the peek.
        map.storyEntry.gameObject.SendMessage("OnClick");
        Assert.True(UIChange.instance.guideUI.activeSelf);
        Assert.True(UIManager.Instance.GetUI("UIDialogue").InShowing());
        EngineLoop.RunFrames(2);
        Assert.True(StoryManager.InStory);
        Assert.False(UIChange.instance.peek.activeSelf);
        UIBase guide = UIManager.Instance.GetUI("UIGuide");
        Assert.True(guide.transform.Find("Ani1").gameObject.activeSelf);

        // The story level's story plays its animation, then ends back on the map by itself.
        EngineLoop.RunFrames(90);
        Assert.False(StoryManager.Instance.IsHaveStoryRunning());
        Assert.False(guide.transform.Find("Ani1").gameObject.activeSelf);
        Assert.True(UIChange.instance.peek.activeSelf);
        Assert.False(UIManager.Instance.GetUI("UIDialogue").InShowing());
        Assert.True(map.InShowing());
    }

    [Fact]
    public void MapTutorialRunsItsStepsInOrderUntilGo()
    {
        UIMap map = OpenMap(102);
        // The map's tutorial starts by itself once the map shows (checked every second).
        EngineLoop.RunFrames(40);
        UIBase guide = UIManager.Instance.GetUI("UIGuide");
        // Steps 0-2 (lock, hide, limit buttons) finish at once; step 3 points at the Go button.
        Assert.True(StoryManager.hasGuide);
        Assert.Equal(3, StoryManager.Instance.curActionIndex);
        Assert.True(guide.InShowing());
        Assert.Equal("点击这里进入关卡", guide.transform.Find("Msg").GetComponent<UILabel>().text);
        Assert.False(map.chapterDetail.nodes[0].GetComponent<UIButton>().enabled);
        // A finish call with other arguments leaves the tutorial on step 3.
        StoryManager.FinishAction(1, 2);
        Assert.Equal(3, StoryManager.Instance.curActionIndex);

        // Go on the reached story level 102: the tutorial ends and the level's own story plays.
        // The guide UI guards the level's story while it plays, and goes off when it ends.
        Tap(map.intro.transform.Find("BtnGo").gameObject);
        // Go sets Story1 in PlayerPrefs to 1, so this tutorial is marked done.
        Assert.Equal(1, PlayerPrefs.GetInt("Story1"));
        Assert.True(StoryManager.InStory);
        Assert.True(guide.transform.Find("Ani1").gameObject.activeSelf);
        Assert.True(UIChange.instance.guideUI.activeSelf);
        EngineLoop.RunFrames(90);
        Assert.False(StoryManager.Instance.IsHaveStoryRunning());
        Assert.False(UIChange.instance.guideUI.activeSelf);
    }

    [Fact]
    public void StoryCheckStartsScreenTutorialOnce()
    {
        GameRun.StartGame();
        UIChange.instance.ChangeTo("Ready");
        EngineLoop.RunFrames(40);
        Assert.True(StoryManager.hasGuide);
        UIBase ready = UIManager.Instance.GetUI("UIReady");
        // Start ends the Ready screen's tutorial, and 40 more frames of checks do not start it
        // again.
        Tap(ready.transform.Find("BtnStart").gameObject);
        Assert.False(StoryManager.Instance.IsHaveStoryRunning());
        EngineLoop.RunFrames(40);
        Assert.False(StoryManager.Instance.IsHaveStoryRunning());
    }

    static string Bag()
    {
        string s = "";
        foreach (BagPJ b in Save.GetPeiJianData().pjs)
            s += b.id + "x" + b.count + " ";
        return s.Trim();
    }

    [Fact]
    public void InBagStacksToNinetyNineAndSortsByGrade()
    {
        GameRun.StartGame();
        PeiJianSave save = Save.GetPeiJianData();
        List<string> events = new List<string>();
        save.reloadBag += () => events.Add("reload");
        save.updateCell += (b) => events.Add("cell" + b.id);
        // Stacks cap at 99: 98 + 5 fills one stack of 1 and starts another with 4. A new stack
        // fires reloadBag, while adding to an existing one (3 up to 3) fires updateCell; id 999
        // changes nothing and fires nothing.
        save.InBag(3, 2);
        save.InBag(1, 98);
        save.InBag(1, 5);
        save.InBag(2);
        save.InBag(3);
        save.InBag(999);
        Assert.Equal("1x99 1x4 2x1 3x3", Bag());
        Assert.Equal(new[] { "reload", "reload", "reload", "reload", "cell3" }, events);

        // OutBag removes the full stack of 99, and part 1 is still owned through the stack of 4.
        save.OutBag(1, 99);
        Assert.Equal("1x4 2x1 3x3", Bag());
        Assert.True(save.IsOwn(1));
        // Choosing the part 2 cell takes it off the list and out of IsOwn, so pjs[1] is then the
        // 3x3 stack; taking 2 from its cell leaves 3x1, reported by updateCell.
        save.Choose(save.pjs[1].cellID);
        Assert.False(save.IsOwn(2));
        save.OutCell(save.pjs[1].cellID, 2);
        Assert.Equal("1x4 3x1", Bag());
        Assert.Equal("cell3", events[events.Count - 1]);
    }

    static CellPJ Cell(PJBag bag, int x)
    {
        // Cell x of the bag grid's first row.
        return bag.layout.cells[x, 0].GetComponentInChildren<CellPJ>();
    }

    [Fact]
    public void PartsScreenFromMainShowsBagChoosesAndFuses()
    {
        GameRun.StartGame();
        // Two of part 3, three of part 1 and 250 coins; cell 0 then shows part 1 with count X3.
        Save.GetPeiJianData().InBag(3, 2);
        Save.GetPeiJianData().InBag(1, 3);
        Save.GetPackData().Earn(MoneyType.Coin, 250);
        Tap(UIManager.GetUI<UIMain>().transform.Find("BtnPJ").gameObject);
        UIPJ screen = UIManager.GetUI<UIPJ>();
        Assert.True(screen.InShowing());
        PJBag bag = screen.bag;
        CellPJ cell = Cell(bag, 0);
        Assert.Equal("PJ_LunTai", cell.content.spriteName);
        Assert.Equal("Bai", cell.border.spriteName);
        Assert.Equal("X3", cell.lbCount.text);

        cell.gameObject.SendMessage("OnPress", true);
        Assert.Equal("[FFFFFF]普通轮胎[-]\n速度+5", UITooltip.lastText.Replace("\r", ""));

        // Tapping a cell moves one part into fusion slot 0 (X3 to X2). A part 3 tap leaves slot 1
        // empty, and tapping the slot icon returns the part to the bag.
        Tap(cell.gameObject);
        UIPJRongHe rh = bag.rongHe;
        Assert.Equal("X2", cell.lbCount.text);
        Assert.Equal("PJ_LunTai", rh.slots[0].icon.content.spriteName);
        Assert.Equal("有几率获得[00FF00]绿色配件[-]", rh.status.lbStatus.text);
        Tap(Cell(bag, 1).gameObject);
        Assert.True(rh.slots[1].isEmpty);
        Tap(rh.slots[0].icon.gameObject);
        Assert.Equal("1x3 3x2", Bag());

        Tap(Cell(bag, 0).gameObject);
        Tap(Cell(bag, 0).gameObject);
        // A fixed seed makes the fusion roll succeed: two part 1 are used, part 3 goes up by one,
        // and 250 - 200 leaves 50 coins, already written to Save.json.
        Random.InitState(1);
        Tap(rh.btnRongHe);
        Assert.Equal("合成成功！", rh.status.lbStatus.text);
        Assert.Equal(50, Save.GetPackData().CoinCount);
        Assert.Equal("1x1 3x3", Bag());
        Assert.True(rh.slots[0].isEmpty);
        Assert.Contains("\"CoinCount\":50", System.IO.File.ReadAllText(Application.persistentDataPath + "/Save.json"));
    }

    [Fact]
    public void APartTooltipLeavesOutAMalformedPromoteEntry()
    {
        GameRun.StartGame();
        // A part whose second Promote entry, "5", has no "|". The tooltip shows only the line from
        // the first entry.
        CsvTable<PeiJian>.GetTable()[9002] = new PeiJian { ID = 9002, Name = "引擎", Color = 1, ImgID = 2, Promote = new[] { "2|3X6", "5" } };
        Save.GetPeiJianData().InBag(9002);
        Tap(UIManager.GetUI<UIMain>().transform.Find("BtnPJ").gameObject);
        Cell(UIManager.GetUI<UIPJ>().bag, 0).gameObject.SendMessage("OnPress", true);
        Assert.Equal("[FFFFFF]引擎[-]\n加速+3", UITooltip.lastText.Replace("\r", ""));
    }

    [Fact]
    public void FusionChanceRisesAfterFailuresAndResetsOnSuccess()
    {
        GameRun.StartGame();
        List<string> log = new List<string>();
        Application.LogCallback keep = (c, st, t) => log.Add(c);
        Application.logMessageReceived += keep;
        RongHeControl control = new RongHeControl();
        int id;
        // The seed fixes the three rolls the next comment traces; two failures log the refund
        // message, and the one success adds one part 3.
        Random.InitState(3731);
        // Rolls 0.895, 0.692, 0.699 against 0.6: a fail, a success by the 0.7 pity, a fail at 0.6 again.
        bool[] results = { control.BeginRongHe(1, out id), control.BeginRongHe(1, out id), control.BeginRongHe(1, out id) };
        Application.logMessageReceived -= keep;
        Assert.Equal(new[] { false, true, false }, results);
        Assert.Equal(200, Save.GetPackData().CoinCount);
        Assert.Equal("3x1", Bag());
        Assert.Equal(2, log.FindAll(l => l.Contains("融合失败返现")).Count);
        Assert.Equal(0.3f, control.GetOption(4).successP);
    }
}
