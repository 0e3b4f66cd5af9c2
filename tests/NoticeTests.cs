/*
 * Exercises notice handling against a local GameServer that serves a JSON notice list and picture
 * files from a temp folder: fetching before and during play, the saved list with read status,
 * picture caching into NoticeImgDic and to disk, the notice board, and pruning past twenty
 * entries. The constructor subscribes to the engine log and the NoticeGlobal notice event, which
 * set m_Failed and m_Code for the waits to poll; Dispose unsubscribes and stops both listeners.
 * Serve must run before anything fetches, because it points U3dWebClient.ServerUrl at the server;
 * later calls only rewrite the served list. The last tests cover rank merging, friends, invites
 * and mail in NetDataSave.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// Notices from the stand-in server, their pictures, the board, ranks and mail.
public class NoticeTests : IDisposable
{
    /// <summary>
    /// Png is 2 pixels wide and Cached is 3, so a loaded texture's width shows whether it came from
    /// the server (2) or from a cache file written by the test (3).
    /// </summary>
    static readonly byte[] Png = new Texture2D(2, 1).EncodeToPNG(), Cached = new Texture2D(3, 1).EncodeToPNG();
    /// <summary>
    /// A fresh folder for each test instance keeps one test's served files and list away from the
    /// next.
    /// </summary>
    string m_Dir = Path.Combine(Path.GetTempPath(), "RaceGameTests", Guid.NewGuid().ToString("N"));
    GameServer m_Server;
    TcpListener m_Silent;
    /// <summary>
    /// Set by OnLog only for the exact failure message; the |= keeps it true once set.
    /// </summary>
    bool m_Failed;
    /// <summary>
    /// Null until the first notice event arrives, so waiting on it tells a test that a fetch has
    /// ended.
    /// </summary>
    httpReponceCode? m_Code;

    public NoticeTests()
    {
        // xUnit builds a new instance per test, so these handlers attach once per test; Dispose
        // must detach them, or the NoticeGlobal singleton keeps calling finished instances.
        Application.logMessageReceived += OnLog;
        NoticeGlobal.Instance.noticeEvent += OnNotice;
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        NoticeGlobal.Instance.noticeEvent -= OnNotice;
        if (m_Server != null) m_Server.Stop();
        if (m_Silent != null) m_Silent.Stop();
    }

    void OnLog(string condition, string stackTrace, LogType type) { m_Failed |= condition == "get_notice_failed!"; }
    void OnNotice(httpReponceCode code) { m_Code = code; }
    static string J<T>(IEnumerable<T> items) { return string.Join(",", items); }
    /// <summary>
    /// Saved notices in save order as id/status, where status is 0 before a notice is tapped and 1
    /// after, per the assertions below; for example "1/1,2/0".
    /// </summary>
    static string Ids() { return J(Save.GetNetData().Get_notice_list().Select(n => n.id + "/" + n.status)); }
    /// <summary>
    /// Cache file for a notice picture, e.g. id 5 gives "NoticeImg5.png" under the local file
    /// folder, the same name used as the NoticeImgDic key.
    /// </summary>
    static string Cache(int id) { return UINotice.GetPathOfLocalFileForRealPath() + "NoticeImg" + id + ".png"; }
    /// <summary>
    /// Counts only active children of the board table; inactive children there are not counted.
    /// </summary>
    static int Bars(UINotice board) { return board.table.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf); }

    // A notice as the server sends it; type 1 has a plain and a red linked segment.
    static string N(int id, int type, string picture = "p.png", string url = "")
    {
        // Only type 1 gets content: a Base64 JSON array of a plain segment ending in <br> and a
        // red segment with a link, which the board test expects rendered as label markup.
        string content = type != 1 ? "" : Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(
            "[{\"str\":\"hi<br>\"},{\"str\":\"go\",\"color\":\"#FF0000\",\"url\":\"http://127.0.0.1/ev\"}]"));
        // For example N(2, 2) gives id 2, type 2, title "t2", empty content, picture "p.png" and
        // an empty url.
        return "{\"id\":" + id + ",\"type\":" + type + ",\"title\":\"t" + id + "\",\"content\":\"" + content
            + "\",\"picture\":\"" + picture + "\",\"url\":\"" + url + "\"}";
    }

    static List<NoticeGetResponce> Raw(params string[] notices)
    {
        // Wraps the notices in a reply with err 0 and parses it with ResolveRawData, letting tests
        // seed the saved list without a network fetch.
        return NoticeGlobal.Instance.ResolveRawData("{\"err\":0,\"data\":[" + J(notices) + "]}");
    }

    // The stand-in server with these notices (newest first) and the picture p.png.
    void Serve(params string[] notices)
    {
        // files/x gives the failure test a folder under the served files to write its reply into.
        Directory.CreateDirectory(m_Dir + "/files/x");
        File.WriteAllBytes(m_Dir + "/files/p.png", Png);
        File.WriteAllText(m_Dir + "/n.json", "[" + J(notices) + "]");
        // The server starts only once per test; later calls rewrite n.json, and the refresh tests
        // rely on it serving the new list.
        if (m_Server == null)
        {
            m_Server = new GameServer(0, m_Dir + "/n.json", m_Dir + "/files");
            m_Server.Start();
        }
        // Set on every call, since the failure test points ServerUrl elsewhere.
        U3dWebClient.ServerUrl = m_Server.Url;
    }

    [Fact]
    public void BeforeStart_NoticesSavedCachedPictureLoadedGameStarts()
    {
        // Booting stops behind the licence, so the notice fetch runs before the main asset loads.
        var main = GameRun.BootBehindLicence();
        Serve(N(2, 2), N(1, 1));
        // The cache file for notice 2 exists before the fetch; a width of 3 below shows the cached
        // picture was used rather than p.png from the server.
        File.WriteAllBytes(Cache(2), Cached);
        LoadProgress.RestartProgress();
        MainAsset.CheckNoticeNetData();
        Assert.True(GameRun.Wait(() => Save.GetNetData().noticeList.Count == 2));
        MainAsset.LoadMainAsset();
        Assert.True(GameRun.Wait(() => main.GetComponent<MainHead>() != null, 600));
        Assert.Equal(3, main.NoticeImgDic["NoticeImg2.png"].width);
        Save.InitNetDataBeforeStartGame();
        // The server sends newest first, yet the saved list comes out oldest first.
        Assert.Equal("1/0,2/0", Ids());
    }

    [Theory]
    [InlineData("down")]
    [InlineData("err")]
    [InlineData("junk")]
    [InlineData("silent")]
    public void BeforeStart_FailedReply_KeepsSavedListAndStarts(string kind)
    {
        var main = GameRun.BootBehindLicence();
        Save.ClearData();
        Save.GetNetData().Add_notice_list(Raw(N(9, 1)), false);
        Serve(N(1, 1));
        // For "err" the reply parses but carries err 1; every other kind gets an HTML body that is
        // not JSON.
        File.WriteAllText(m_Dir + "/files/x/notice", kind == "err" ? "{\"err\":1}" : "<html>");
        m_Silent = new TcpListener(IPAddress.Loopback, 0);
        m_Silent.Start();
        if (kind == "down") m_Server.Stop();
        // "silent" points at a listener that is started but never accepts or answers; the others
        // use the /x path of the local server, which is stopped for "down".
        U3dWebClient.ServerUrl = kind == "silent" ? "http://127.0.0.1:" + ((IPEndPoint)m_Silent.LocalEndpoint).Port : m_Server.Url + "/x";
        LoadProgress.RestartProgress();
        MainAsset.CheckNoticeNetData();
        MainAsset.LoadMainAsset();
        // Whatever the failure, the failure message must be logged and the game must still reach
        // MainHead within the wait limit.
        Assert.True(GameRun.Wait(() => m_Failed && main.GetComponent<MainHead>() != null, 700));
        Save.InitNetDataBeforeStartGame();
        // Only the pre-seeded notice 9 survives; notice 1 from the failed reply is never added.
        Assert.Equal("9/0", Ids());
    }

    [Fact]
    public void InGameRefresh_UpdatesRegisteredBoardAndOpensItAfterHalfSecond()
    {
        Serve(N(1, 1));
        var main = GameRun.StartGame();
        Assert.True(GameRun.Wait(() => Save.GetNetData().noticeList.Count == 1));
        // The second list adds notice 4 on top of the notice 1 fetched at start.
        Serve(N(4, 2), N(1, 1));
        var board = UIManager.GetUI<UINotice>(true);
        // Registering is what ties this board to the next notice event.
        board.RegristerNoticeEvent();
        NoticeGlobal.Instance.Net_get_notice();
        Assert.True(GameRun.Wait(() => m_Code == httpReponceCode.success));
        EngineLoop.RunFrames(1);
        // One frame after the success event the board already shows both notices.
        Assert.Equal(2, Bars(board));
        EngineLoop.RunFrames(8);
        // Eight frames in, the board has refreshed but not yet opened; it opens later, with notice
        // 4's picture loaded.
        Assert.False(board.InShowing());
        Assert.True(GameRun.Wait(() => board.InShowing() && main.NoticeImgDic.ContainsKey("NoticeImg4.png"), 60));
    }

    [Fact]
    public void Board_NewestOnTop_TapMarksRead_LinksOpen()
    {
        // An empty list, served only so notice 3 can fetch p.png by absolute URL.
        Serve();
        GameRun.StartGame();
        // Notice 3 has a full picture URL and a link, so the board shows its picture and its go
        // button.
        Save.GetNetData().Add_notice_list(Raw(N(3, 3, m_Server.Url + "/p.png", "http://127.0.0.1/go"), N(2, 2), N(1, 1)), false);
        UIManager.GetUI<UIMain>(true).NaviToNotice();
        var board = UIManager.GetUI<UINotice>(true);
        EngineLoop.RunFrames(1);
        var bars = board.table.transform.Cast<Transform>().Select(t => t.GetComponent<NoticeBar>()).ToList();
        Assert.Equal("t3,t2,t1", J(bars.Select(b => b.notice_name_label.text)));
        // The top bar, the newest notice, starts out chosen.
        Assert.True(bars[0].GoHaveChosen.activeSelf);
        Assert.True(GameRun.Wait(() => board.ShowImgTexture.enabled && board.GoButton.activeSelf));
        // Opening the board marks nothing read.
        Assert.Equal("1/0,2/0,3/0", Ids());

        // bars[2] is notice 1, the oldest; pressing it marks only that notice read and makes its
        // bar the chosen one.
        bars[2].touch_notice_btn.gameObject.SendMessage("OnPress", true);
        Assert.Equal("1/1,2/0,3/0", Ids());
        Assert.False(bars[2].GoHaveRead.activeSelf);
        Assert.True(bars[2].GoHaveChosen.activeSelf);
        // The <br> became a newline, and the linked segment is wrapped in url and underline tags
        // with its colour, then white restored.
        Assert.Equal("hi\n[url=http://127.0.0.1/ev][u][FF0000]go[FFFFFF][/u][/url]", board.ShowTextLabel.text);
        board.ShowTextLabel.SendMessage("OnClick");
        // Clicking the label opens the URL of its linked segment, not the notice's own url.
        Assert.Equal("http://127.0.0.1/ev", Application.LastOpenedURL);
        bars[0].touch_notice_btn.gameObject.SendMessage("OnPress", true);
        // The go button opens the url of the chosen notice 3, which the press also marks read.
        board.GoButton.SendMessage("OnClick");
        Assert.Equal("http://127.0.0.1/go", Application.LastOpenedURL);
        Assert.Equal("1/1,2/0,3/1", Ids());

        // The board NaviToNotice loaded gets the next refresh.
        Serve(N(4, 1));
        NoticeGlobal.Instance.Net_get_notice();
        Assert.True(GameRun.Wait(() => m_Code != null));
        EngineLoop.RunFrames(1);
        // Four bars: saved notices 1 to 3 plus the new notice 4.
        Assert.Equal(4, Bars(board));
        // The old bars went back to the pool and were spawned again, not destroyed.
        Assert.True(bars.All(b => b != null && b.gameObject.activeSelf));
    }

    [Theory]
    [InlineData(18, "1,2")]
    [InlineData(19, "2")]
    public void Refresh_PastTwenty_PrunesOldestWithPictures(int fresh, string kept)
    {
        Serve();
        var main = GameRun.StartGame();
        Save.GetNetData().Add_notice_list(Raw(N(2, 2), N(1, 2)), false);
        for (int id = 1; id <= 2; id++)
        {
            File.WriteAllBytes(Cache(id), Png);
            // Null values make the keys present without loading any texture.
            main.NoticeImgDic["NoticeImg" + id + ".png"] = null;
        }
        Serve(Enumerable.Range(3, fresh).Reverse().Select(id => N(id, 1)).ToArray());
        NoticeGlobal.Instance.Net_get_notice();
        Assert.True(GameRun.Wait(() => m_Code != null));
        Assert.Equal(20, Save.GetNetData().noticeList.Count);
        Assert.Equal(kept, J(new[] { 1, 2 }.Where(id => File.Exists(Cache(id)))));
        // Index 9 is the character right after the "NoticeImg" prefix, the single-digit id here.
        Assert.Equal(kept, J(main.NoticeImgDic.Keys.Select(k => k.Substring(9, 1))));
    }

    [Fact]
    public void AddNoticeList_KnownIdKeptOnceWithReadStatus()
    {
        var main = GameRun.BootBehindLicence();
        Save.ClearData();
        var net = Save.GetNetData();
        // Returns true when the reply adds a notice that was not saved before.
        Assert.True(net.Add_notice_list(Raw(N(2, 1), N(1, 1)), false));
        net.Change_notice_status(1);
        main.isNeedToOpenNotice = false;
        // The same ids again add nothing, return false and leave isNeedToOpenNotice unset.
        Assert.False(net.Add_notice_list(Raw(N(2, 1), N(1, 1)), false));
        Assert.False(main.isNeedToOpenNotice);
        Assert.True(net.Add_notice_list(Raw(N(3, 1), N(1, 1)), false));
        // Known notice 1 stays once and keeps the read status set above; only 3 is appended.
        Assert.Equal("1/1,2/0,3/0", Ids());
    }

    [Theory]
    [InlineData(true, false, "", 3)]
    [InlineData(false, true, "p.png", 2)]
    [InlineData(false, true, "none.png", 0)]
    [InlineData(false, false, "p.png", 0)]
    public void PictureBatch_CacheOrDownload(bool cached, bool download, string picture, int width)
    {
        var main = GameRun.BootBehindLicence();
        Save.ClearData();
        Serve();
        if (cached) File.WriteAllBytes(Cache(5), Cached);
        Save.GetNetData().Add_notice_list(Raw(N(5, 2, m_Server.Url + "/" + picture)), download);
        main.StartLoadNoticePicBatch(false);
        // The result is ignored, because the rows that load nothing never fill the dictionary.
        GameRun.Wait(() => main.NoticeImgDic.Count > 0, 100);
        Texture2D tex;
        Assert.Equal(width, main.NoticeImgDic.TryGetValue("NoticeImg5.png", out tex) ? tex.width : 0);
        Assert.Equal(width != 0, File.Exists(Cache(5)));
    }

    static RankGetResponce R(long uid, int score, bool friend = true, bool play = true, int bid = 0)
    {
        return new RankGetResponce { uid = uid, score = score, isFriend = friend, isPlay = play, bid = bid };
    }

    static NetDataSave Me(int score)
    {
        // Each call starts from a new persistent folder with cleared data, with own id 7 and the
        // given own score.
        GameRun.NewPersistentFolder();
        Save.ClearData();
        var net = Save.GetNetData();
        net.SetMyId(7);
        net.SetMyRankInfo(R(0, score));
        return net;
    }

    [Fact]
    public void RanksFriendsMailAndInvites()
    {
        var net = Me(55);
        net.AddWorldRank(new List<RankGetResponce> { R(1, 90), R(7, 40), R(2, 20) });
        // The server's entry for uid 7 (40) appears with the local score 55 and keeps its place in
        // the order.
        Assert.Equal("1:90,7:55,2:20", J(net.GetWorldRank().Select(r => r.uid + ":" + r.score)));

        Assert.False(net.CheckInviteBid(31) || net.CheckInviteBid(32));
        net.Set_friend_rank(new List<RankGetResponce> { R(1, 10, true, false, 31), R(2, 90, true, true, 32), R(3, 30, false), R(4, 5, false, false), R(7, 99) });
        // Friends sort by score with own uid 7 at its local 55 instead of the listed 99; uid 4,
        // neither friend nor played, is left out.
        Assert.Equal("2,7,3,1", J(net.Get_friendrank().Select(r => r.uid)));
        // The same order without the own entry.
        Assert.Equal("2,3,1", J(net.GetUnLimitRank().Select(r => r.uid)));
        // An invite is pending only for bid 31, whose friend has not played; bid 32 belongs to a
        // friend who has.
        Assert.True(net.CheckInviteBid(31));
        Assert.False(net.CheckInviteBid(32));
        net.Add_unlimit_assits_count(2);
        Assert.Equal("1,2,1,1,1", J(net.unLimit_assisRunCount));
        net.Reset_unlimit_assistRuncount();
        Assert.Equal(0, net.unLimit_assisRunCount.Sum());

        net.Set_worldrank_ts(3);
        // Set_worldrank_ts takes an hour of today; 3 gives today at 03:00 as a timestamp.
        Assert.Equal(HttpUtility.GetTimeStamp(DateTime.Today.AddHours(3)), net.Get_worldRank_ts());
        double now = double.Parse(HttpUtility.GetTimeStamp());
        // Per these assertions, a time one minute ago passes the check, while one day ago and zero
        // do not.
        Assert.True(NetDataSave.Check_Rank_update(now - 60));
        Assert.False(NetDataSave.Check_Rank_update(now - 86400));
        Assert.False(NetDataSave.Check_Rank_update(0));

        // tp is 1 for mails 1 and 3 and 0 for mail 2.
        net.Add_mail_list(new[] { 1, 2, 3 }.Select(i => new MailGetResponce { id = i, tp = i % 2 }).ToList());
        net.Change_mail_status(3);
        Assert.Equal("1,2", J(net.Get_mail_list().Select(m => m.id)));
        // Mail with tp 1 is left out of this list, which keeps only mail 2.
        Assert.Equal("2", J(net.GetMailListWithoutAddFriend().Select(m => m.id)));
        // Marking mail 3 read removes it from the mail list and queues it as mid 3 with status 1.
        Assert.Equal("3/1", J(net.Get_send_readed_mail().Select(m => m.mid + "/" + m.status)));
        net.Clear_read_mail();
        Assert.Equal("1,2", J(net.mailList.Select(m => m.id)));
    }

    [Fact]
    public void WorldRank_OwnServerEntryAboveLocalStaysOnce()
    {
        var net = Me(730);
        // Here the server's own entry, 800, is above the local 730, and it stays once at its
        // place.
        net.AddWorldRank(new List<RankGetResponce> { R(1, 900), R(7, 800), R(2, 100) });
        Assert.Equal("1:900,7:800,2:100", J(net.GetWorldRank().Select(r => r.uid + ":" + r.score)));
    }

    // Others score 10, 20...; friends above 10 have played.
    [Theory]
    [InlineData(true, 50, 1, 50, -1)]
    [InlineData(true, 50, 1000, 50, 0)]
    [InlineData(false, 19, 145, 20, 5)]
    [InlineData(false, 20, 145, 20, 6)]
    public void Ranks_MergeOwnEntryAndCap(bool world, int others, int myScore, int count, int myIndex)
    {
        var net = Me(myScore);
        var list = Enumerable.Range(1, others).Select(i => R(100 + i, i * 10, true, world || i > 10)).ToList();
        if (world) net.AddWorldRank(list);
        else net.Set_friend_rank(list);
        list = world ? net.GetWorldRank() : net.Get_friendrank();
        Assert.Equal(count, list.Count);
        Assert.Equal(myIndex, list.FindIndex(r => r.uid == 7));
        // Skipping others - 9 leaves the tail of the friend list, where only unplayed friends (i
        // up to 10) may appear; for the world list nothing is left to check.
        Assert.All(list.Skip(world ? count : others - 9), r => Assert.False(r.isPlay));
    }
}
