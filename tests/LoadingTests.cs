/*
 * Covers the launch behind the licence check: the loading chain up to StartGame, the CDN version
 * check and its update screen, the save and machine id across relaunches, quitting, pausing, the
 * story check, load progress, the batch loader and the save round trip. Launch is the common
 * start. It boots Main without running its Start, then points the web client and UpdateManager at
 * the given URLs and queues an optional notice picture. Next it runs the MainAsset chain frame by
 * frame, with short real-time sleeps, until MainHead exists and progress is full or the update
 * screen is up. Tests then read the static managers and the persistent folder the run left.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

public class LoadingTests
{
    // One launch behind the licence check, in dir (a new folder when null), Vesion.txt from cdnUrl.
    static global::Main Launch(string dir = null, string cdnUrl = "file:///no-such-cdn", int bundledCdn = 1, NoticeGetResponce pic = null)
    {
        global::Main main = GameRun.BootBehindLicence();
        // BootBehindLicence already made a new folder; a given dir replaces it, so a relaunch
        // reads the save written before.
        if (dir != null)
        {
            Application.SetPersistentDataPath(dir);
        }
        U3dWebClient.ServerUrl = "http://127.0.0.1:1";
        // The CDN URL and the bundled CDN version together decide whether the version check offers
        // an update.
        UpdateManager.instance.m_CdnUrl = cdnUrl;
        UpdateManager.instance.m_CdnVersion = bundledCdn;
        if (pic != null)
        {
            main.NeedLoadNgrList.Add(pic);
        }
        // The loading screen is shown first, so tests can check that finishing the chain hides it.
        UIChange.ShowLoadingFor(GameType.Infinite, true);
        LoadProgress.RestartProgress();
        MainAsset.LoadMainAsset();
        MainAsset.CheckNoticeNetData();
        EngineLoop.RunUntil(() => { Thread.Sleep(2); return main.GetComponent<MainHead>() != null; }, 900);
        // Stops at full progress or when the update screen appears; with an update, progress stays
        // below 1 (0.9 in the version test).
        EngineLoop.RunUntil(() => { Thread.Sleep(5); return LoadProgress.Progress >= 1f || UIManager.GetUI<UIUpdateVersion>() != null; }, 100);
        return main;
    }

    /// <summary>
    /// Writes one file into a new unique temp folder and returns the folder, not the file path.
    /// </summary>
    static string TempFile(string name, string text)
    {
        string dir = Path.Combine(Path.GetTempPath(), "RaceGameTests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, name), text);
        return dir;
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void LoadingChainReachesStartGame(bool withNoticePicture)
    {
        NoticeGetResponce pic = new NoticeGetResponce();
        pic.id = 9;
        pic.type = 2;
        // Notice id 9 with a picture read from a local file; the chain must store it as
        // NoticeImg9.png.
        pic.picture = "file://" + TempFile("pic.png", "png") + "/pic.png";
        global::Main main = Launch(null, "file:///no-such-cdn", 1, withNoticePicture ? pic : null);

        Assert.Equal(1f, LoadProgress.Progress);
        foreach (string path in CsvDispose.GetCsvFilePaths())
        {
            // Each CSV's row type is found by its asset name in the game's assembly, and its table
            // is read through CsvTable<row>.GetTable by reflection; every table must have rows.
            Type row = typeof(CsvManager).Assembly.GetType(AssetDispose.GetAssetName(path));
            IDictionary table = (IDictionary)typeof(CsvTable<>).MakeGenericType(row).GetMethod("GetTable").Invoke(null, null);
            Assert.True(table.Count > 0, path);
        }
        // GetMainAssetList is private and called by reflection; every main asset must be in the
        // cache after the chain.
        foreach (string path in (List<string>)typeof(MainAsset).GetMethod("GetMainAssetList", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null))
        {
            Assert.True(AssetCache.GetInstance().InAssetCache(path), path);
        }
        Assert.Equal(101, Config.AccelAudio);
        foreach (string ui in new[] { "UIMap", "UIReady", "UIGame", "UIGuide", "UIDialogue" })
        {
            Assert.NotNull(UIManager.Instance.GetUI(ui));
        }
        Assert.True(UIManager.GetUI<UIMain>().InShowing());
        Assert.False(UIChange.loading.InShowing());
        Assert.NotNull(main.GetComponent<MainHead>());
        Assert.False(string.IsNullOrEmpty(global::Main.machine));
        Assert.Equal(withNoticePicture, main.NoticeImgDic.ContainsKey("NoticeImg9.png"));
        Assert.Equal(withNoticePicture, File.Exists(Application.persistentDataPath + "/NoticeImg9.png"));
    }

    // Vesion.txt from the stand-in game server; null: not there (a download error).
    [Theory]
    [InlineData("cdnv|2", 1, true)]
    [InlineData("cdnv|1", 1, false)]
    [InlineData(null, 2, true)]
    public void VersionCheckShowsUpdateOnlyForNewerCdn(string served, int bundledCdn, bool shown)
    {
        string files = TempFile("notices.json", "[]");
        if (served != null)
        {
            File.WriteAllText(Path.Combine(files, "Vesion.txt"), served + "\nlocalv|1\n");
        }
        // Stopped in finally, so a failing launch does not leave the server running.
        GameServer server = new GameServer(0, Path.Combine(files, "notices.json"), files);
        server.Start();
        try
        {
            Launch(null, server.Url, bundledCdn);
        }
        finally
        {
            server.Stop();
        }
        UIUpdateVersion update = UIManager.GetUI<UIUpdateVersion>();
        Assert.Equal(shown, update != null && update.InShowing());
        Assert.Equal(shown, UIChange.loading.InShowing());
        Assert.Equal("http://127.0.0.1:8080/app", UpdateManager.instance.m_AppUrl);
        // Progress stops at 0.9 when the update screen waits, and reaches 1 otherwise (to three
        // decimals).
        Assert.Equal(shown ? 0.9f : 1f, LoadProgress.Progress, 3);
        // Substring(5) takes the number after "cdnv|", so "cdnv|2" expects version 2.
        Assert.Equal(served == null ? bundledCdn : int.Parse(served.Substring(5)), UpdateManager.instance.m_CdnVersion);
        Assert.Equal(1, UpdateManager.instance.m_LocalVersion);
        if (shown)
        {
            Assert.Equal(UpdateManager.instance.m_VersionInfo, update.lbInfo.text);
            // Clicking close and stepping a frame must leave the main screen showing, with both
            // loading and update screens hidden.
            UIEventListener.Get(update.btnClose).onClick(update.btnClose);
            EngineLoop.Step();
            Assert.True(UIManager.GetUI<UIMain>().InShowing() && !UIChange.loading.InShowing() && !update.InShowing());
        }
    }

    [Fact]
    public void SaveAndMachineIdSurviveRelaunchUntilF2()
    {
        Launch();
        string dir = Application.persistentDataPath;
        string id = global::Main.machine;
        Save.GetPackData().CoinCount = 777;
        Application.Quit();
        // The quit must be handled within 5 frames, writing the save with 777 coins into dir.
        Assert.True(EngineLoop.RunUntilQuit(5));

        // Relaunching into the same folder must bring back the coins and the same machine id.
        global::Main main = Launch(dir);
        Assert.Equal(777, Save.GetPackData().CoinCount);
        Assert.Equal(id, global::Main.machine);

        // With F2 held, one Update call resets the save to 0 coins and deletes Save.json.
        Input.SetKey(KeyCode.F2, true);
        main.SendMessage("Update");
        Assert.Equal(0, Save.GetPackData().CoinCount);
        Assert.False(File.Exists(dir + "/Save.json"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void QuitSettlesSavesAndTellsDataEyeUnlessAborted(bool abort)
    {
        global::Main main = Launch();
        main.isAbortQuit = abort;
        // freeCarId 7 goes to 0 only when the quit settles; with an aborted quit it stays 7, and
        // neither the save nor the analytics exit line appears.
        CarSell.freeCarId = 7;
        StringWriter console = new StringWriter();
        TextWriter old = Console.Out;
        Console.SetOut(console);
        // The console is restored in finally, so a failed quit does not leave output captured.
        try
        {
            Application.Quit();
            EngineLoop.RunUntilQuit(5);
        }
        finally
        {
            Console.SetOut(old);
        }
        Assert.Equal(abort ? 7 : 0, CarSell.freeCarId);
        Assert.Equal(!abort, File.Exists(Application.persistentDataPath + "/Save.json"));
        Assert.Equal(!abort, console.ToString().Contains("DataEye: DCAgent.onKillProcessOrExit"));
    }

    [Fact]
    public void PuaseStopsAndResumesPlayerNpcsAndSounds()
    {
        Launch();
        PlayerManager.ResetPlayer();
        NPCObject npc = NPCBirthMgr.Instance.BirthNpc(NAType.None, 30f, 0f, false);
        AudioManager.Instance.PlayAudio(201);
        // Two frames let the player, the new NPC and the sounds start before pausing.
        EngineLoop.RunFrames(2);
        RoleMove player = PlayerManager.GetPlayer().CarModel.GetComponent<RoleMove>();
        CarMove npcMove = npc.NpcModel.GetComponent<CarMove>();
        AudioSource engine = AudioManager.Instance.Accelerator.GetComponent<AudioSource>();
        AudioSource loop = AudioManager.Instance.AudioList[0].audioSource;
        // Pausing then resuming, each checked on time scale, player and NPC movers, the engine
        // sound and the first listed sound.
        foreach (bool pause in new[] { true, false })
        {
            global::Main.Puase(pause);
            Assert.Equal(pause ? 0f : 1f, Time.timeScale);
            Assert.Equal(!pause, player.enabled);
            Assert.Equal(!pause, npcMove.enabled);
            Assert.Equal(!pause, engine.isPlaying);
            Assert.Equal(!pause, loop.isPlaying);
        }
    }

    [Fact]
    public void ApplicationPauseShowsPauseMenuOnlyOnTheGameScreen()
    {
        List<LogType> logs = new List<LogType>();
        Application.LogCallback log = (text, stack, type) => logs.Add(type);
        Application.logMessageReceived += log;
        // OnApplicationPause on a bare boot, before the loading chain, must not log an exception.
        GameRun.BootBehindLicence().SendMessage("OnApplicationPause");
        Application.logMessageReceived -= log;
        Assert.DoesNotContain(LogType.Exception, logs);
        global::Main main = Launch();
        UIGame game = UIManager.GetUI<UIGame>();
        // On the main screen the pause menu stays hidden. After switching to Game it opens, and
        // time stops.
        main.SendMessage("OnApplicationPause");
        Assert.False(game.pauseMenu.activeSelf);

        UIChange.instance.ChangeTo("Game");
        main.SendMessage("OnApplicationPause");
        Assert.True(game.pauseMenu.activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void StoryCheckTicksEverySecondAfterStartGame()
    {
        Launch();
        // canSign is cleared so its setting by the story check can be seen. Nothing runs at 10
        // frames; by 40, a story runs and canSign is set. It is set again within the next 31
        // frames.
        UILogin.canSign = false;
        UIChange.instance.ChangeTo("Ready");
        EngineLoop.RunFrames(10);
        Assert.False(StoryManager.Instance.IsHaveStoryRunning());
        EngineLoop.RunFrames(30);
        Assert.True(StoryManager.Instance.IsHaveStoryRunning());
        Assert.True(UILogin.canSign);
        UILogin.canSign = false;
        EngineLoop.RunFrames(31);
        Assert.True(UILogin.canSign);
    }
    // The version check adds its stage once, whether Vesion.txt comes or not.
    [Theory]
    [InlineData("cdnv|1\nlocalv|1\n")]
    [InlineData(null)]
    public void VersionCheckAddsItsStageOnce(string served)
    {
        GameRun.BootBehindLicence();
        LoadProgress.RestartProgress();
        // Either a readable Vesion.txt or a missing one; in both cases the stage adds 0.1 and
        // three more frames add nothing further.
        UpdateManager.instance.m_CdnUrl = served == null ? "file:///no-such-cdn" : "file://" + TempFile("Vesion.txt", served);
        UpdateManager.instance.CheckVersionUpdate();
        EngineLoop.RunUntil(() => { Thread.Sleep(2); return LoadProgress.Progress > 0; }, 100);
        EngineLoop.RunFrames(3);
        Assert.Equal(0.1f, LoadProgress.Progress, 3);
    }

    [Fact]
    public void ProgressKeepsOneValuePerStageAndOpensMainAtFull()
    {
        GameRun.BootBehindLicence();
        LoadProgress.RestartProgress();
        // Each row is value, weight and the expected total, which is the sum of value times weight
        // per stage. A repeat with the same weight replaces that stage's value: 0.5*0.5 = 0.25,
        // then 1*0.5 = 0.5, then + 0.5*0.2 = 0.6, then 0.5 + 0.2 = 0.7, then + 0.3 = 1, when
        // UIMain opens.
        float[][] steps = { new[] { 0.5f, 0.5f, 0.25f }, new[] { 1f, 0.5f, 0.5f }, new[] { 0.5f, 0.2f, 0.6f },
                            new[] { 1f, 0.2f, 0.7f }, new[] { 1f, 0.3f, 1f } };
        foreach (float[] s in steps)
        {
            Assert.Null(UIManager.GetUI<UIMain>());
            LoadProgress.AddProgress(s[0], s[1]);
            Assert.Equal(s[2], LoadProgress.Progress, 4);
        }
        Assert.True(UIManager.GetUI<UIMain>().InShowing());
    }

    [Fact]
    public void FailedAssetStillFinishesTheBatch()
    {
        GameRun.BootBehindLicence();
        string missing = "Csv/Missing" + Guid.NewGuid().ToString("N");
        List<float> reports = new List<float>();
        // Both files are missing, yet each still reports progress, 0.5 then 1, and leaves no
        // cached text.
        AssetManager.LoadBatchAsync(new List<string> { missing + "1.csv", missing + "2.csv" }, -2, (p, args) => reports.Add(p));
        EngineLoop.RunUntil(() => { Thread.Sleep(2); return reports.Count == 2; }, 100);
        Assert.Equal(new[] { 0.5f, 1f }, reports);
        Assert.Null(AssetCache.GetInstance().GetText(missing + "2.csv"));
    }

    [Fact]
    public void SaveDataRoundTripKeepsEveryBlock()
    {
        // Only a new folder and the save, with no boot. One value in each block is changed, and
        // the JSON must match after saving and reloading.
        GameRun.NewPersistentFolder();
        Save.Instance.Init();
        Save.GetPackData().GetProp(3).count = 2;
        OwnCar car = new OwnCar();
        car.id = 5;
        Save.GetCarData().cars.Add(car);
        NoticeGetResponce notice = new NoticeGetResponce();
        notice.id = 4;
        Save.GetNetData().noticeList.Add(notice);
        Save.GetNetData().SetMachineIdentifier("m1");
        Save.GetMapData().willPlayingLevel = 3;
        string before = JsonManager.ObjectToString(Save.Instance);
        Save.SaveData();
        Save.Instance.Init();
        Assert.Equal(before, JsonManager.ObjectToString(Save.Instance));
    }
}
