using System;
using System.IO;
using UnityEngine;

// Test helper: a clean engine, a fresh persistent folder, and the game started behind the licence check.
public static class GameRun
{
    public static string NewPersistentFolder()
    {
        EngineLoop.Reset();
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
        EngineLoop.RunUntil(() => LoadProgress.Progress >= 1f, 600);
        return main;
    }
}
