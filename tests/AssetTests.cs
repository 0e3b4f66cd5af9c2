using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AssetTests
{
    const string Track = "Config/Track.xml", Score = "Config/Score.xml", Missing = "Config/Missing.xml";

    /// <summary>
    /// Clears the persistent folder and returns a list that gathers the text of each message logged
    /// afterwards; tests that check logs keep it, the rest ignore it.
    /// </summary>
    static List<string> Fresh()
    {
        GameRun.NewPersistentFolder();
        List<string> logs = new List<string>();
        Application.logMessageReceived += (c, s, t) => logs.Add(c);
        return logs;
    }

    static AudioManager StartWithSound()
    {
        GameRun.StartGame();
        return AudioManager.Instance;
    }

    static Renderer Mesh(string name, int lightmapIndex)
    {
        MeshRenderer mesh = new GameObject(name).AddComponent<MeshRenderer>();
        mesh.lightmapIndex = lightmapIndex;
        return mesh;
    }

    static bool InCache(string path)
    {
        return AssetCache.GetInstance().InAssetCache(path);
    }

    [Fact]
    public void LoadAsyncGivesTextSoundAndModel()
    {
        Fresh();
        AssetResOut[] got = new AssetResOut[3];
        // Each request passes its slot in the result array as its extra value, which comes back as
        // args[0]; the sound request passes 1 and so fills got[1].
        LoadCallBack back = (res, args) => got[(int)args[0]] = res;
        AssetManager.LoadAsync(this, Track, back, 4, 0);
        AssetManager.LoadAsync(this, "Audio/accel.ogg", back, 4, 1);
        AssetManager.LoadAsync(this, "Effect/fx_1004.prefab", back, 4, 2);
        EngineLoop.RunFrames(10);
        Assert.Equal("<Track />\n", got[0].GetText());
        Assert.Equal("accel", got[1].GetAudioClip().name);
        Assert.True(got[2].CreateGameObject().activeSelf);
        // The group given with the request is stored with the cached path.
        Assert.Equal(4, AssetCache.GetInstance().GetAssetGroup(Track));
    }

    [Fact]
    public void TwoUsersShareOneLoadAndCancelledIsNotCalled()
    {
        List<string> logs = Fresh();
        List<object> calls = new List<object>();
        LoadCallBack back = (res, args) => calls.Add(args[0]);
        // Three requests share one load of the missing path, so the failure is logged once, and
        // the live callbacks still run with the failed result.
        AssetManager.LoadAsync(this, Missing, back, 4, 1);
        AssetManager.LoadAsync(this, Missing, back, 5, 2);
        // UnEnable on the returned handle withdraws this request, so 3 never reaches calls, while
        // the later group, 5, is the one kept for the path.
        AssetManager.LoadAsync(this, Missing, back, 5, 3).UnEnable();
        EngineLoop.RunFrames(10);
        Assert.Equal(new object[] { 1, 2 }, calls);
        Assert.Single(logs, "can not load asset:Config/Missing.xml");
        Assert.Equal(5, AssetCache.GetInstance().GetAssetGroup(Missing));
    }

    [Fact]
    public void CachedPathMovesGroupAndGroupsUnloadButForever()
    {
        Fresh();
        AssetManager.LoadAsync(this, Track, null, AssetGroup.Forever);
        AssetManager.LoadAsync(this, Score, null, AssetGroup.AutoFree);
        AssetManager.LoadAsync(this, "Item/Item.xml", null, AssetGroup.AutoFree);
        EngineLoop.RunFrames(10);
        string text = null;
        // Item is already cached, so this callback runs inside the call, before any frame, and the
        // request moves the path into group 3.
        AssetManager.LoadAsync(this, "Item/Item.xml", (res, args) => text = res.GetText(), 3);
        Assert.Equal("<Item />\n", text);
        // Drops the AutoFree Score but keeps Forever Track, and Item, which now sits in group 3.
        AssetManager.UnloadAllNotUserAsset();
        Assert.Equal(new[] { true, false, true }, new[] { InCache(Track), InCache(Score), InCache("Item/Item.xml") });
        AssetManager.UnloadGroup(3);
        // UnloadGroup(3) drops Item, while UnloadGroup with Forever leaves Track cached.
        AssetManager.UnloadGroup(AssetGroup.Forever);
        Assert.Equal(new[] { true, false }, new[] { InCache(Track), InCache("Item/Item.xml") });
    }

    [Fact]
    public void BatchesLoadTablesAndReportOneAtTheEnd()
    {
        Fresh();
        float progress = 0;
        // All table files load as one batch whose progress reaches 1 once every file is in;
        // RunUntil waits up to 200 frames for that.
        AssetManager.LoadBatchAsync(CsvDispose.GetCsvFilePaths(), AssetGroup.AutoFree, (p, args) => progress = p);
        Assert.True(EngineLoop.RunUntil(() => progress >= 1, 200));
        CsvManager.Instance.LoadAllCsvFile();
        Assert.Equal("Audio/accel", CsvTable<Audio>.GetRow(101).AssetPath);
        List<float> steps = new List<float>();
        AssetManager.PrepareBatchAsync();
        AssetManager.AddBatchAsync(Track, 6);
        AssetManager.AddBatchAsync(Score, 6);
        // The first start takes both added paths; the second finds nothing added and reports 1 at
        // once, as does the empty batch after it.
        AssetManager.StartBatchAsync((p, args) => steps.Add(p));
        AssetManager.StartBatchAsync((p, args) => steps.Add(p));
        AssetManager.LoadBatchAsync(new List<string>(), 7, (p, args) => steps.Add(p));
        Assert.Equal(new[] { 1f, 1f }, steps);
        EngineLoop.RunFrames(10);
        // Each loaded path adds 1/2 to a two-path batch, so its 0.5 and 1 follow the two immediate
        // 1s.
        Assert.Equal(new[] { 1f, 1f, 0.5f, 1f }, steps);
        Assert.Equal("<Score />\n", AssetManager.GetFinishLoadAsset(Score).GetText());
    }

    [Fact]
    public void FailedDownloadAdvancesBatchAndSingleLoadWaits()
    {
        List<string> logs = Fresh();
        List<object> seq = new List<object>();
        // Four paths, each adding 1/4; the missing one fails but still counts, giving 0.25, 0.5,
        // 0.75, 1.
        AssetManager.LoadBatchAsync(new List<string> { Track, Missing, Score, "Item/Item.xml" }, 7, (p, args) => seq.Add(p));
        // The last path dropped while it waits still ends the batch with 1.
        AssetManager.UnLoad("Item/Item.xml");
        AssetManager.LoadAsync(this, "GongGao/GongGao.xml", (res, args) => seq.Add(res.GetText()), 7);
        // A batch of a path queued alone reports 1 only once it is loaded.
        AssetManager.LoadBatchAsync(new List<string> { "GongGao/GongGao.xml" }, 7, (p, args) => seq.Add(p));
        EngineLoop.RunFrames(10);
        // The second batch's 1 comes after the GongGao text callback, so it waited for the single
        // load to end.
        Assert.Equal(new object[] { 0.25f, 0.5f, 0.75f, 1f, "<GongGao />\n", 1f }, seq);
        Assert.Contains("can not load asset:Config/Missing.xml", logs);
    }

    [Fact]
    public void UnLoadAndRemoveWaitLetAPathLoadAnew()
    {
        Fresh();
        AssetManager.LoadAsync(this, Track, null, 4);
        EngineLoop.RunFrames(5);
        // UnLoad takes the finished asset out of the cache at once, without a frame.
        AssetManager.UnLoad(Track);
        Assert.False(InCache(Track));
        string text = "none";
        AssetManager.LoadAsync(this, Score, (res, args) => text = res.GetText(), 4);
        // The queued request is withdrawn before any frame, so its callback never runs and text
        // stays none; a new request afterwards loads the path afresh.
        AssetManager.RemoveWaitLoadAsset(Score);
        EngineLoop.RunFrames(5);
        Assert.Equal("none", text);
        AssetManager.LoadAsync(this, Score, (res, args) => text = res.GetText(), 4);
        EngineLoop.RunFrames(5);
        Assert.Equal("<Score />\n", text);
    }

    [Fact]
    public void LoadRightNowAndGetFinishLoadAsset()
    {
        Fresh();
        // LoadRightNow finishes within the call; assetPath lacks the .prefab extension, while
        // GetFinishLoadAsset is given the path with it.
        Assert.Equal("Effect/fx_1004", AssetManager.LoadRightNow("Effect/fx_1004.prefab", AssetGroup.SceneElement).assetPath);
        AssetResOut found = AssetManager.GetFinishLoadAsset("Effect/fx_1004.prefab");
        Assert.Equal(AssetGroup.SceneElement, found.assetGroup);
        Assert.Equal("fx_1004(Clone)", found.CreateGameObject().name);
        Assert.Equal("accel", AssetManager.GetFinishLoadAsset("Audio/accel.ogg").GetAudioClip().name);
        Assert.False(InCache("Audio/accel"));
    }

    [Fact]
    public void ResourceAsyncHandsObjectsInOrder()
    {
        Fresh();
        AssetManager.AssetInWaiting("");
        EngineLoop.Step();
        List<string> got = new List<string>();
        ResourceLoadHandle handle = (go, args) => got.Add(args[0] + ":" + (go == null ? "null" : go.name));
        // Callbacks arrive in request order, and the missing resource still gets one, with null
        // for the object.
        AssetManager.ResourceAsync("Effect/fx_1003", handle, 1);
        AssetManager.ResourceAsync("Effect/Missing", handle, 2);
        AssetManager.ResourceAsync("Effect/fx_1002", handle, 3);
        Assert.True(EngineLoop.RunUntil(() => got.Count == 3, 100));
        Assert.Equal(new[] { "1:fx_1003(Clone)", "2:null", "3:fx_1002(Clone)" }, got);
    }

    [Theory]
    [InlineData(102, "transform", 0)]   // AudioOnce
    [InlineData(201, null, 1)]          // MusicLoop
    [InlineData(101, null, 0)]          // AudioSp
    [InlineData(0, null, 0)]
    public void PlayAudioFollowsThePlayMode(int id, string oneShot, int loops)
    {
        // The row picks the mode: 102 plays once on the AudioOnce source, 201 loops and is listed,
        // 101 does neither, and 0 gives null.
        AudioManager audio = StartWithSound();
        Assert.Equal(id > 0, audio.PlayAudio(id) != null);
        Assert.Equal(oneShot, GameObject.Find("AudioOnce").GetComponent<AudioSource>().lastOneShotClip?.name);
        Assert.Equal(loops, audio.AudioList.Count);
    }

    [Fact]
    public void LoopedSoundsStopSetVolumeAndReuseSource()
    {
        AudioManager audio = StartWithSound();
        audio.PlayAudio(201);
        AudioSource source = audio.AudioList[0].audioSource;
        Assert.True(source.isPlaying && source.loop && source.volume == 0.6f);
        audio.SetVolume(201, 0.3f);
        Assert.Equal(0.3f, source.volume);
        audio.StopAudio(201);
        Assert.False(source.isPlaying);
        // Playing a stopped looped id again reuses its listed source with the new volume instead
        // of adding one.
        audio.PlayAudio(201, 0.5f);
        Assert.Single(audio.AudioList);
        Assert.True(source.isPlaying && source.volume == 0.5f);
        audio.StopAll();
        Assert.False(source.isPlaying);
    }

    [Fact]
    public void EngineSoundPausesWithGameAndFollowsSpeed()
    {
        AudioManager audio = StartWithSound();
        PlayerManager.ResetPlayer();
        EngineLoop.RunFrames(10);
        AudioSource source = audio.Accelerator.GetComponent<AudioSource>();
        Assert.True(source.clip.name == "accel" && source.loop && source.pitch > 0.9f);
        // Main.Puase(false) resumes the engine sound and Puase(true) stops it.
        global::Main.Puase(false);
        Assert.True(source.isPlaying);
        global::Main.Puase(true);
        Assert.False(source.isPlaying);
        // With the player cleared, pitch follows PitchChange alone and is applied on the next
        // frame: 0.5 gives 1.4 and 2 gives 1.7.
        PlayerManager.ClearPlayer();
        AudioObj engine = audio.Accelerator.GetComponent<AudioObj>();
        engine.PitchChange(0.5f);
        EngineLoop.Step();
        Assert.Equal(1.4f, source.pitch, 3);
        engine.PitchChange(2f);
        EngineLoop.Step();
        Assert.Equal(1.7f, source.pitch, 3);
    }

    [Fact]
    public void PicthTestRaisesPitchOnK()
    {
        Fresh();
        GameObject go = new GameObject("PitchTest");
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = Resources.Load<AudioClip>("Audio/accel");
        PicthTest test = go.AddComponent<PicthTest>();
        // With MinPitch 1, MaxPitch 2, Rate 0.25 and AnimTime 1, the pitch rests at the minimum,
        // 1, until K is held.
        test.MinPitch = test.AnimTime = 1;
        test.MaxPitch = 2;
        test.Rate = 0.25f;
        EngineLoop.Step();
        Assert.Equal(1f, source.pitch);
        // Holding K starts the clip and lifts the pitch: after 10 frames 1 + 0.25 = 1.25, and 30
        // frames later it has reached MaxPitch 2.
        Input.SetKey(KeyCode.K, true);
        EngineLoop.RunFrames(10);
        Assert.True(source.isPlaying);
        Assert.Equal(1.25f, source.pitch);
        EngineLoop.RunFrames(30);
        Assert.Equal(2f, source.pitch);
    }

    [Fact]
    public void LightmapSlotsAndRendererOffsets()
    {
        Fresh();
        MappingMgr.ClearLightMap();
        MappingMgr.AddSceneLightMap("Scene02");
        MappingMgr.AddSceneLightMap("Scene01");
        // Three maps result, with Scene01's first texture in slot 1, so Scene01's slots start at
        // 1.
        MappingMgr.ResetLightMap();
        Assert.Equal(3, LightmapSettings.lightmaps.Length);
        Assert.Same(Resources.LoadAll<Texture2D>("LightMap/Scene01")[0], LightmapSettings.lightmaps[1].lightmapFar);
        Renderer road = Mesh("Scene01_Road", 1), tree = Mesh("Tree", 0), sky = Mesh("Sky", -1), other = Mesh("Scene09_Road", 0);
        tree.transform.parent = sky.transform.parent = road.transform;
        // Road and its children are shifted by Scene01's start slot: road 1 becomes 2 and tree 0
        // becomes 1; sky keeps -1 and the Scene09 root keeps 0.
        MappingMgr.SetMapIndex(road.gameObject);
        MappingMgr.SetMapIndex(other.gameObject);
        Assert.Equal(new[] { 2, 1, -1, 0 }, new[] { road.lightmapIndex, tree.lightmapIndex, sky.lightmapIndex, other.lightmapIndex });
        MappingMgr.ClearLightMap();
        Assert.Empty(LightmapSettings.lightmaps);
    }

    [Fact]
    public void CarLightsByDayAndBrakeLightsForTheirTime()
    {
        Fresh();
        GameObject[] l = { new GameObject("HL"), new GameObject("HR"), new GameObject("BL"), new GameObject("BR") };
        CarLights lights = new CarLights();
        // ShowHeadLights(false) turns both head lights on and true turns them off.
        lights.SetHeadLights(l[0], l[1]);
        lights.SetBrakeLights(l[2], l[3]);
        lights.ShowHeadLights(false);
        Assert.True(l[0].activeSelf && l[1].activeSelf);
        lights.ShowHeadLights(true);
        Assert.False(l[0].activeSelf || l[1].activeSelf);
        // Brake lights last the 3 seconds given: still on after 60 frames, off after 95.
        lights.TurnOnBrakeLights(3f);
        EngineLoop.RunFrames(60);
        Assert.True(l[2].activeSelf && l[3].activeSelf);
        EngineLoop.RunFrames(35);
        Assert.False(l[2].activeSelf || l[3].activeSelf);
    }

    [Fact]
    public void SpawnerAddsChildrenAndReusesDespawned()
    {
        Fresh();
        GameObject grid = new GameObject("Grid"), cell = new GameObject("Cell");
        cell.AddComponent<BoxCollider>();
        SimpleSpawner<BoxCollider> spawner = new SimpleSpawner<BoxCollider>(grid, cell);
        int despawned = 0, spawned = 0;
        spawner.onSpawned += c => spawned++;
        spawner.OnDispawned += c => despawned++;
        // Need(2) puts two copies under grid, firing onSpawned for each, and leaves the template
        // cell without children.
        spawner.Need(2);
        Assert.Equal(2, grid.transform.childCount);
        Assert.Equal(2, spawned);
        Assert.Equal(0, cell.transform.childCount);
        BoxCollider first = spawner.instances[0];
        // A despawned instance is kept for reuse: Generate hands back the same object and grid
        // still has two children.
        spawner.Despawn(first);
        Assert.Same(first, spawner.Generate());
        Assert.Equal(2, grid.transform.childCount);
        Assert.Equal(1, despawned);
    }
}
