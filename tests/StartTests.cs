/*
 * Starts the Main entry object in a fresh persistent folder, then checks that it quits within 30
 * frames, becomes Main.Instance, creates the web client and writes files there.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    [Fact]
    public void StartQuitsAtLicenceCheckAndSavesOnQuit()
    {
        string dir = GameRun.NewPersistentFolder();
        GameObject start = new GameObject("Main");
        global::Main main = start.AddComponent<global::Main>();

        Assert.True(EngineLoop.RunUntilQuit(30));
        Assert.Same(main, global::Main.Instance);
        Assert.NotNull(global::Main.webClient);
        Assert.NotEmpty(Directory.GetFiles(dir));
    }
}
