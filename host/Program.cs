// The host example: plays the engine's part. It loads the start scene (a GameObject "Main" with the
// Main component) and runs frames until the game quits.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        int maxFrames = args.Length > 0 ? int.Parse(args[0]) : 100000;
        GameObject start = new GameObject("Main");
        start.AddComponent<global::Main>();
        bool quit = EngineLoop.RunUntilQuit(maxFrames);
        Console.WriteLine(quit ? "Host: the game quit." : "Host: stopped after " + maxFrames + " frames.");
        return 0;
    }
}
