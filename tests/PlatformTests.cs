/*
 * Tests the platform-facing parts of the game: DataEye reports printed to the console, pay flows
 * through AndroidPlugins and CmBillingAndroid, device calls made at start, the U3dSocket frame
 * receiver over loopback TCP, and three small UI components. Boot clears the recorded
 * AndroidJavaObject calls and the pay answer switches before starting the game, so a test sees
 * only its own calls. Capture swaps Console.Out while an action runs and restores it even if the
 * action throws. Socket tests reset the U3dSocket singleton by reflection and keep accepted
 * clients in static fields, so connections outlive the test.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;
using M = global::Main;
using S = global::Main.SectionType;

// Analytics, payment, platform, U3dSocket, small components.
public class PlatformTests
{
    static M Boot()
    {
        AndroidJavaObject.Calls.Clear();
        // Resetting both switches to false means a pay answers unpaid unless a test turns them on.
        AndroidPlugins.IsYDJD = AndroidJavaObject.PayAnswersPaid = CmBillingAndroid.AnswerPaid = false;
        return GameRun.StartGame();
    }

    // Console lines (DataEye reports, Debug) written while action runs.
    static string Capture(Action action)
    {
        TextWriter old = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(old); }
        return output.ToString();
    }

    static bool Saved()
    {
        // A paid answer writes Save.json, so its presence shows whether a pay was saved.
        return File.Exists(Path.Combine(Application.persistentDataPath, "Save.json"));
    }

    [Fact]
    public void MainReportsToDataEye()
    {
        string log = Capture(() =>
        {
            Boot();
            Save.GetPackData().CoinCount = 700;
            // The expected lines are printed in the order these calls run, with the pack holding
            // 700 coins.
            M.SetConsumeTimes(M.TimesGoIntoUnlimit);
            M.LostCurrentAndCoin(M.CostByBuyingCar, MoneyType.RMB, 12.5f);
            M.LostCurrentAndCoin(M.CostByBuyingCar, MoneyType.Coin, 300);
            M.QuitDataEyeSdk();
        });
        Assert.Contains("DataEye: DCAgent.setReportMode(DC_DEFAULT)", log);
        Assert.Contains("initWithAppIdAndChannelId(YOUR_DATAEYE_APP_ID, YOUR_DATAEYE_CHANNEL)", log);
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, M.IdAccount);
        Assert.Contains("DCEvent.onEvent(无尽参与次数次数)", log);
        // The order id is IdAccount followed by digits, and the RMB amount 12.5 is reported in
        // CNY.
        Assert.Matches("DCVirtualCurrency.paymentSuccess\\(" + M.IdAccount + "\\d+, 车辆购买, 12.5, CNY, 短信支付\\)", log);
        // The balance reported is the pack's 700 coins as it stands.
        Assert.Contains("DCCoin.lost(车辆购买, 金币, 300, 700)", log);
        Assert.Contains("DCAgent.onKillProcessOrExit()", log);
    }

    [Theory]
    [InlineData(S.UnlimitSection, 9999, -1, null)]
    [InlineData(S.UnlimitSection, 10000, 0, "无尽1~5万人数")]
    [InlineData(S.UnlimitSection, 50000, 1, "无尽5~10万人数")]
    [InlineData(S.UnlimitSection, 149999, 2, "无尽10~15万人数")]
    [InlineData(S.UnlimitSection, 150000, 3, "无尽15万+人数")]
    [InlineData(S.RaceSection, 0, -1, null)]
    [InlineData(S.RaceSection, 1, 0, "竞技0~500人数")]
    [InlineData(S.RaceSection, 500, 1, "竞技501~1000人数")]
    [InlineData(S.RaceSection, 1500, 3, "竞技1500+人数")]
    [InlineData(S.NoneSection, 60000, -1, null)]
    public void ScoreBandsAtTheirEdges(S section, int score, int stage, string report)
    {
        int got = 0;
        string log = Capture(() =>
        {
            got = M.GetScoreStage(score, section);
            M.TriggerEventByStage(got, section);
        });
        Assert.Equal(stage, got);
        // Exactly one report line, or nothing at all for -1.
        Assert.Equal(report == null ? "" : "DataEye: DCEvent.onEvent(" + report + ")" + Environment.NewLine, log);
    }

    [Theory]
    [InlineData(MoneyType.Coin, "DataEye: DCCoin.gain(关卡结算获得, 金币, 120, 900)")]
    [InlineData(MoneyType.Diamond, "DataEye: DCCoin.gain(关卡结算获得, 钻石, 120, 45)")]
    [InlineData(MoneyType.RMB, null)]
    public void GainsReportThePackBalance(MoneyType type, string report)
    {
        Boot();
        PackData pack = Save.GetPackData();
        pack.CoinCount = 900;
        pack.DiamondCount = 45;
        string log = Capture(() => M.GainCurrentAndCoin(M.GainBySuccessInRace, type, 120.7f));
        Assert.Equal(report, log.Split(Environment.NewLine).FirstOrDefault(l => l.StartsWith("DataEye")));
    }

    [Fact]
    public void PassedLevelReportsOncePerDevice()
    {
        Boot();
        string log = Capture(() =>
        {
            M.CheckCurPassedGk(1, 0);
            // Passing the first level twice reports its event once; PlayerPrefs keeps the flag
            // under the event name, so a later run on this device stays silent too.
            M.CheckCurPassedGk(1, 0);
            M.CheckCurPassedGk(2, 3);
            // Chapter 0 reports nothing.
            M.CheckCurPassedGk(0, 3);
        });
        Assert.Single(log.Split(Environment.NewLine), l => l == "DataEye: DCEvent.onEvent(首次引导关通关)");
        Assert.Contains("DCEvent.onEvent(2章3关通关)", log);
        Assert.DoesNotContain("0章", log);
        Assert.Equal(1, PlayerPrefs.GetInt("首次引导关通关"));
    }

    [Fact]
    public void GameAnalyzeNamesFromTablesAndSaves()
    {
        Boot();
        // The names and levels in the reports come from these saves and the game tables, e.g. car
        // 100101 at level 3 with 2 stars.
        Save.GetCarData().cars.Add(new OwnCar { id = 100101, lv = 3, star = 2 });
        Save.GetGirlData().girls.Add(new OwnGirl { id = 1, lv = 4 });
        GameAnalyzeLM analyze = GameAnalyzeLM.Instance;
        string log = Capture(() =>
        {
            analyze.PayPointUIPOPCount(1);
            analyze.PayPointPaySuccessCount(2);
            analyze.SetUserEnhanceCarLevelCount(100101);
            analyze.SetUserCarStarLevelCount(100101);
            analyze.SetUserEnhanceCarLevelCount(200202);
            analyze.SetHasDriverCount(2);
            analyze.SetUpgradeDriverCount(1);
            analyze.setHasWeaponCount(1);
        });
        foreach (string e in new[] { "60钻石界面弹出次数, 界面弹出次数", "300钻石支付成功次数, 支付成功次数",
            "赛车100101强化3次数, ", "赛车100101的2星次数, ", "艾琳拥有人数, ", "小雪强化4次数, ", "机枪拥有人数, " })
        {
            Assert.Contains("DataEye: DCEvent.onEvent(" + e, log);
        }
        // Car 200202 is not owned, so nothing is reported for it.
        Assert.DoesNotContain("200202", log);
    }

    [Fact]
    public void DevicePayAnswersUnpaid()
    {
        Boot();
        bool? paid = null;
        // A device pay returns true at once and pauses the game with timeScale 0 while the answer
        // is pending.
        Assert.True(AndroidPlugins.instance.DoPay(true, (ok, args) => paid = ok, "001"));
        Assert.Equal(0f, Time.timeScale);
        object[] pay = AndroidJavaObject.Calls.Single(c => c.Key == "Pay").Value;
        // After the first two arguments the call carries item name, pay code, name again, count 1
        // and price 600.
        Assert.Equal(new object[] { "60钻石", "001", "60钻石", 1, 600 }, pay.Skip(2));
        EngineLoop.RunFrames(3);
        Assert.False(paid);
        // Three frames later the pay has answered unpaid, time runs again and nothing was saved.
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Saved());
    }

    [Theory]
    [InlineData(false, true)]
    [InlineData(true, false)]
    [InlineData(true, true)]
    public void PayAnswers(bool billing, bool answerPaid)
    {
        Boot();
        bool? paid = null;
        AndroidPlugins.IsYDJD = billing;
        AndroidJavaObject.PayAnswersPaid = CmBillingAndroid.AnswerPaid = answerPaid;
        string log = Capture(() =>
        {
            AndroidPlugins.instance.DoPay(false, (ok, args) => paid = ok, "001");
            EngineLoop.RunFrames(3);
        });
        // Switched off before the assertions, so a failing assertion cannot leave them on.
        AndroidPlugins.IsYDJD = AndroidJavaObject.PayAnswersPaid = CmBillingAndroid.AnswerPaid = false;
        Assert.Equal(answerPaid, paid);
        Assert.Equal(answerPaid, Saved());
        Assert.Equal(billing, log.Contains("CmBillingAndroid.DoBilling 30000888880101"));
        Assert.Equal(billing && !answerPaid, log.Contains("InfoPop:支付出错 支付失败"));
    }

    [Fact]
    public void PayGuards()
    {
        Boot();
        int answers = 0;
        // A null callback is refused and makes no call.
        Assert.False(AndroidPlugins.instance.DoPay(false, null, "001"));
        Assert.True(AndroidPlugins.instance.DoPay(false, (ok, args) => answers++, "001"));
        // A second pay while the first is pending is refused; its callback never runs and only one
        // Pay call is recorded.
        Assert.False(AndroidPlugins.instance.DoPay(false, (ok, args) => answers += 10, "001"));
        EngineLoop.RunFrames(3);
        Assert.Equal(1, answers);
        Assert.Single(AndroidJavaObject.Calls, c => c.Key == "Pay");
    }

    [Fact]
    public void PlatformCallsReachTheDevice()
    {
        GameRun.NewPersistentFolder();
        string log = Capture(() =>
        {
            // A bare Main component runs until the game quits, within 30 frames.
            new GameObject("Main").AddComponent<global::Main>();
            EngineLoop.RunUntilQuit(30);
        });
        // The key id and package name reach VOFrame during start, and authentication fails, as the
        // log shows.
        Assert.Equal(AndroidJavaObject.KeyId, VOFrame.key);
        Assert.Equal(Application.bundleIdentifier, VOFrame.packageName);
        Assert.Contains("Authentication failed", log);
        Boot();
        AndroidPlugins.instance.ExitGame();
        AndroidPlugins.instance.ShowExitDlg();
        // Boot cleared the calls, so only its StartGame and the two exit calls remain, in order.
        Assert.Equal(new[] { "StartGame", "ExitGame", "ShowExitDlg" }, AndroidJavaObject.Calls.Select(c => c.Key));
    }

    /// <summary>
    /// Static, so the accepted clients stay referenced after a test ends and the receive loops stay
    /// open.
    /// </summary>
    static TcpClient s_Peer, s_Again;

    // A fresh U3dSocket connected to a loopback peer that plays the server.
    static U3dSocket Connect(TcpListener peer)
    {
        peer.Start();
        // U3dSocket reads the host and port from these variables.
        Environment.SetEnvironmentVariable("U3D_SOCKET_HOST", "127.0.0.1");
        Environment.SetEnvironmentVariable("U3D_SOCKET_PORT", "" + ((IPEndPoint)peer.LocalEndpoint).Port);
        // Clearing the private static instance makes GetInstance build and connect a new socket.
        typeof(U3dSocket).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        return U3dSocket.GetInstance();
    }

    [Fact]
    public void SocketHandsRegisteredFramesAndStopsOnBadOnes()
    {
        var peer = new TcpListener(IPAddress.Loopback, 0);
        U3dSocket socket = Connect(peer);
        var seen = new BlockingCollection<string>();
        // Errors the receive loop logs land in the same queue as handler output, so order can be
        // checked.
        Application.LogCallback onLog = (msg, st, type) => { if (type == LogType.Error) seen.Add(msg); };
        Application.logMessageReceived += onLog;
        try
        {
            // Kept open: a closed end ends the receive loop.
            s_Peer = peer.AcceptTcpClient();
            NetworkStream s = s_Peer.GetStream();
            socket.RegisEvent(1, o => { U3dPack p = (U3dPack)o; seen.Add(p.header + ":" + string.Join(",", p.body)); });
            // Per the assertions, this second registration for id 1 is never called: only the
            // first handler gets frames.
            socket.RegisEvent(1, o => seen.Add("second"));
            // Waits up to three seconds for the next item, giving "timeout" instead of blocking.
            Func<string> next = () => { string m; return seen.TryTake(out m, 3000) ? m : "timeout"; };
            s.Write(new byte[] { 1, 0, 3, 0, 7, 8, 9, 1, 0, 1, 0, 5 });
            Assert.Equal("1:7,8,9", next());
            Assert.Equal("1:5", next());
            s.Write(new byte[] { 2, 0, 1, 0, 5, 1, 0, 1, 0, 6 });
            // An unregistered id logs an error, and nothing later in that write reaches a handler.
            Assert.Equal("该函数没有注册", next());
            s.Write(new byte[] { 1, 0, 9, 0, 5, 1 });
            Assert.Equal("数据长度不足", next());
            // A new write is read afresh after each error.
            s.Write(new byte[] { 1, 0, 1, 0, 4 });
            Assert.Equal("1:4", next());
            // Nothing extra arrived, including any call to the second handler.
            Assert.Equal(0, seen.Count);
        }
        finally
        {
            Application.logMessageReceived -= onLog;
            peer.Stop();
        }
    }

    [Fact]
    public void SocketClosedOnLiveConnectionEndsReceiveQuietly()
    {
        GameRun.NewPersistentFolder();
        var peer = new TcpListener(IPAddress.Loopback, 0);
        var ended = new BlockingCollection<string>();
        Application.LogCallback onLog = (msg, st, type) => { if (msg.StartsWith("连接失败") || msg.StartsWith("Failed to clientSocket")) ended.Add(msg); };
        Application.logMessageReceived += onLog;
        try
        {
            U3dSocket socket = Connect(peer);
            using (TcpClient open = peer.AcceptTcpClient())
            {
                // Closing a live connection ends the receive loop with one of the two log
                // messages.
                socket.Closed();
                string m;
                Assert.True(ended.TryTake(out m, 5000));
                int frame = Time.frameCount;
                GameRun.Wait(() => false, 30);
                // The engine still steps all 30 frames afterwards.
                Assert.Equal(frame + 30, Time.frameCount);
            }
        }
        finally
        {
            Application.logMessageReceived -= onLog;
            peer.Stop();
        }
    }

    [Fact]
    public void SocketConnectsAgainAfterTheServerCloses()
    {
        var peer = new TcpListener(IPAddress.Loopback, 0);
        var seen = new BlockingCollection<string>();
        try
        {
            U3dSocket socket = Connect(peer);
            // The peer closes the first connection; the sleep gives the receive loop time to see
            // it end.
            peer.AcceptTcpClient().Close();
            System.Threading.Thread.Sleep(300);
            // Connect opens a new connection on the same socket object, which must be accepted
            // before frames flow.
            socket.Connect();
            // Kept open, so the receive loop logs nothing into later tests.
            s_Again = peer.AcceptTcpClient();
            socket.RegisEvent(3, o => seen.Add(string.Join(",", ((U3dPack)o).body)));
            s_Again.GetStream().Write(new byte[] { 3, 0, 1, 0, 7 });
            string m;
            Assert.True(seen.TryTake(out m, 3000));
            Assert.Equal("7", m);
        }
        finally
        {
            peer.Stop();
        }
    }

    [Fact]
    public void MouseTapMovesRippleAndRestartsTweens()
    {
        GameRun.NewPersistentFolder();
        GameObject ripple = new GameObject("Ripple");
        UISprite img = new GameObject("Img").AddComponent<UISprite>();
        img.transform.parent = ripple.transform;
        img.width = 10;
        // MouseEffect is added by name from Assembly-CSharp.
        ripple.AddComponent(Type.GetType("MouseEffect, Assembly-CSharp"));
        EngineLoop.RunFrames(45);
        // Left alone for 45 frames, the tween has grown the image from 10 to 80.
        Assert.Equal(80, img.width);
        Input.mousePosition = new Vector3(Screen.width * 0.75f, Screen.height * 0.25f, 0);
        Input.SetMouseButton(0, true);
        EngineLoop.Step();
        Input.SetMouseButton(0, false);
        // A tap at three quarters of the width and a quarter of the height lands a quarter of
        // UIGlobal.Width right of centre and a quarter of manualHeight below it.
        Assert.Equal(new Vector3(UIGlobal.Width / 4, -UIGlobal.manualHeight / 4f, 0), ripple.transform.localPosition);
        // The tap restarts the tweens, setting width back to 10 and alpha to 1.
        Assert.Equal(10, img.width);
        Assert.Equal(1f, img.alpha);
    }

    [Fact]
    public void ViewportCameraFollowsTheCorners()
    {
        GameRun.NewPersistentFolder();
        Camera source = new GameObject("Source").AddComponent<Camera>();
        source.orthographic = true;
        source.orthographicSize = Screen.height / 2f;
        Camera cam = new GameObject("Viewport").AddComponent<Camera>();
        UIViewport vp = cam.gameObject.AddComponent<UIViewport>();
        vp.sourceCamera = source;
        vp.topLeft = new GameObject("TL").transform;
        // topLeft sits at the screen's top-left corner, and bottomRight stays at the origin, the
        // centre, so the corners frame the top-left quarter.
        vp.topLeft.position = new Vector3(-Screen.width / 2f, Screen.height / 2f, 0);
        vp.bottomRight = new GameObject("BR").transform;
        vp.fullSize = 2;
        EngineLoop.Step();
        // That quarter gives a viewport rect with x 0, y 0.5, width 0.5 and height 0.5.
        Assert.Equal(new Rect(0, 0.5f, 0.5f, 0.5f), cam.rect);
        // With fullSize 2 and the rect half the screen tall, the size comes out 1.
        Assert.Equal(1f, cam.orthographicSize);
    }

    [Fact]
    public void ChatParticipantLeavesWithoutHudRoot()
    {
        GameRun.NewPersistentFolder();
        ChatParticipant alone = new GameObject("Chat").AddComponent<ChatParticipant>();
        EngineLoop.RunFrames(2);
        // Without any HUDRoot the participant is destroyed within two frames.
        Assert.True(alone == null);
        new GameObject("HUDRoot").AddComponent<HUDRoot>();
        ChatParticipant kept = new GameObject("Chat2").AddComponent<ChatParticipant>();
        EngineLoop.RunFrames(2);
        // Once a HUDRoot exists, a new participant stays.
        Assert.False(kept == null);
    }
}
