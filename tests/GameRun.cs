using System;
using System.IO;
using UnityEngine;

// Test helper: a clean engine and a fresh persistent folder for each test.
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
}
