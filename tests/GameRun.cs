using System;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;

// Test helper: a clean engine, a fresh persistent folder, and the game started behind the licence check.
public static class GameRun
{
    public static string NewPersistentFolder()
    {
        EngineLoop.Reset();
        // As in a new process: the asset loader of an earlier test ran on an object Reset destroyed,
        // a warm cache would end the batches at once, and the sounds it kept are gone.
        typeof(AssetManager).GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(AssetCache).GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        AudioManager.Instance.AudioList.Clear();
        string dir = Path.Combine(Path.GetTempPath(), "RaceGameTests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Application.SetPersistentDataPath(dir);
        return dir;
    }

    /// <summary>
    /// Builds the start scene's Main object without letting Main.Start run (it quits at the licence
    /// check), and sets what Main.Start would have set before that check.
    /// </summary>
    public static global::Main BootBehindLicence()
    {
        NewPersistentFolder();
        GameObject start = new GameObject("Main");
        global::Main main = start.AddComponent<global::Main>();
        main.enabled = false;
        global::Main.Instance = main;
        UIManager.Instance.Init();
        UIManager.Instance.DoLoadUI("UINew/Start/UIStart");
        global::Main.webClient = start.AddComponent<U3dWebClient>();
        return main;
    }

    /// <summary>Runs the loading chain from MainAsset to StartGame and the UI load.</summary>
    public static global::Main StartGame()
    {
        global::Main main = BootBehindLicence();
        LoadProgress.RestartProgress();
        MainAsset.LoadMainAsset();
        MainAsset.CheckNoticeNetData();
        // File reads and the refused notice request come in real time.
        EngineLoop.RunUntil(() => { Thread.Sleep(2); return main.GetComponent<MainHead>() != null; }, 900);
        EngineLoop.RunUntil(() => { Thread.Sleep(2); return LoadProgress.Progress >= 1f; }, 300);
        return main;
    }

    /// <summary>A started game with the player on the road, no buff running.</summary>
    public static PlayerObject StartRace()
    {
        StartGame();
        BuffManager.Instnace.Clear();
        PlayerManager.ResetPlayer();
        return PlayerManager.GetPlayer();
    }

    /// <summary>Runs frames until done (at most frames), giving background reads and replies real time.</summary>
    public static bool Wait(Func<bool> done, int frames = 300)
    {
        return EngineLoop.RunUntil(() => { Thread.Sleep(10); return done(); }, frames);
    }
}
