/*
 * Runs a race through the engine loop and checks player, NPC, road, prop, missile and shield
 * behaviour by the values and effects the game code leaves behind. Each test first calls
 * StartRace, which resets static state (camera effects, the sprint transform flag, the static
 * player field) and deletes every NPC. Tests then place their own NPCs relative to the player's
 * road position. Collisions are simulated by sending OnCollisionEnter, or another message name,
 * with a built Collision. Time advances only through EngineLoop steps, frame runs or wait helpers.
 * StartRace must run before any helper, because they all read the static player.
 */
using UnityEngine;
using Xunit;

public class RaceTests
{
    /// <summary>
    /// Set by StartRace and read by every helper that places or hits things relative to the player;
    /// being static, it keeps the previous test's player until the next StartRace.
    /// </summary>
    static PlayerObject p;

    // The player on the road, no NPC; a new asset loader (the old one was on the destroyed "AssetHeart").
    static void StartRace()
    {
        // Both are static and earlier cases can leave them set: the sprint case sets isTransform
        // and the reverse case shows a camera effect.
        CameraEffectMgr.Instance.Clear();
        Sprint.isTransform = false;
        p = GameRun.StartRace();
        // Thirty frames get the race moving; the first test relies on the position already being
        // past PlayerConst.StartLen.
        EngineLoop.RunFrames(30);
        // Removes whatever NPCs spawned during those frames, so each test sees only the NPCs it
        // places itself.
        foreach (NPCObject n in NPCManager.GetAllNpc())
            NPCManager.DeleteNpc(n.NpcId);
    }

    /// <summary>
    /// Spawns an NPC 'ahead' units along the road from the player (negative puts it behind, as the
    /// police cases do), at lateral offset hor, optionally reversed.
    /// </summary>
    static NPCObject Npc(NAType type, float ahead, float hor = 0, bool reverse = false)
    {
        return NPCBirthMgr.Instance.BirthNpc(type, p.GetPosition() + ahead, hor, reverse);
    }

    /// <summary>
    /// Delivers a collision by message instead of physics, so the handler named by msg runs at once
    /// on target, with other as the collided object.
    /// </summary>
    static void Hit(GameObject target, GameObject other, string msg = "OnCollisionEnter")
    {
        target.SendMessage(msg, new Collision(other));
    }

    /// <summary>
    /// Shorthand for the player's car being hit by other, which is how road pieces, props and
    /// bullets are triggered.
    /// </summary>
    static void Hit(GameObject other) { Hit(p.CarModel, other); }

    /// <summary>
    /// The NPC's child named Box is used as the collided object whenever something hits that NPC.
    /// </summary>
    static GameObject Box(NPCObject n) { return n.NpcModel.transform.Find("Box").gameObject; }
    /// <summary>
    /// Effects are looked up as instantiated clones, so the name gets the (Clone) suffix; a null
    /// child means the effect is absent.
    /// </summary>
    static bool Has(GameObject g, string fx) { return ToolDispose.GetChild(g.transform, fx + "(Clone)") != null; }
    /// <summary>
    /// An NPC counts as alive while the manager can still find it by id.
    /// </summary>
    static bool Alive(NPCObject n) { return NPCManager.GetNpcObject(n.NpcId) != null; }
    static Animator Anim(GameObject g) { return g.GetComponentInChildren<Animator>(); }
    static float NpcSpeed(NPCObject n) { return n.NpcModel.GetComponent<CarMove>().Speed; }

    /// <summary>
    /// The parent carries a SceneSet so a test can set its roadType, as
    /// RoadPropAndWarBulletCollisions does; the parent is named Sec unless given.
    /// </summary>
    static GameObject Road(string name, string parent = "Sec")
    {
        GameObject go = new GameObject(name);
        go.transform.parent = new GameObject(parent, typeof(SceneSet)).transform;
        return go;
    }

    /// <summary>
    /// Waits until a MissileEvent exists and returns its object; the assertion fails the test if
    /// the wait gives up.
    /// </summary>
    static GameObject Fire(FireCar car)
    {
        MissileFire.Instance.FireMissile(car);
        MissileEvent e = null;
        Assert.True(GameRun.Wait(() => (e = Object.FindObjectOfType<MissileEvent>()) != null));
        return e.gameObject;
    }

    [Fact]
    public void PlayerRunsSteersPausesAndClears()
    {
        StartRace();
        AudioSource engine = AudioManager.Instance.Accelerator.GetComponent<AudioSource>();
        // The accelerator sound must play near full pitch once the race runs; ClearPlayer must
        // later stop it.
        Assert.True(engine.isPlaying && engine.pitch > 0.9f);
        Assert.True(Anim(p.MeshModel).runtimeAnimatorController != null && p.GetPosition() > PlayerConst.StartLen);
        // Entering and then leaving a left move, ten frames each, must settle the car at a
        // horizontal offset of -5.
        PlayerManager.EnterHorMove(MoveType.Left);
        EngineLoop.RunFrames(10);
        PlayerManager.LevelHorMove(MoveType.Left);
        EngineLoop.RunFrames(10);
        Assert.Equal(-5f, p.GetHorLen(), 2);

        // While paused, the road position must not change across frames.
        PlayerManager.Puase(true);
        float len = p.GetPosition();
        EngineLoop.RunFrames(10);
        Assert.Equal(len, p.GetPosition());
        GameObject car = p.CarModel;
        PlayerManager.ClearPlayer();
        // Unity destroys objects at the end of a frame, so one step is needed before the old car
        // reference compares equal to null.
        EngineLoop.Step();
        Assert.True(PlayerManager.GetPlayer() == null && car == null && !engine.isPlaying);
    }

    [Fact]
    public void RoadEdgeDistanceFromAWallBesideTheCar()
    {
        StartRace();
        // With no Roadsize-layer collider near the car, the distance is 0.
        Assert.Equal(0f, PlayerDispose.GetPlayerHorLen());
        GameObject wall = new GameObject("Wall", typeof(BoxCollider));
        wall.layer = LayerMask.NameToLayer("Roadsize");
        wall.transform.localScale = new Vector3(2f, 3f, 20f);
        wall.transform.position = new Vector3(p.CarBody.transform.position.x + 5f, 0f, p.CarBody.transform.position.z);
        // The wall is 2 wide and centred 5 to the side, so its near face is 4 from the car; the
        // expected value is 9 - 4 = 5.
        Assert.Equal(9f - 4f, PlayerDispose.GetPlayerHorLen(), 3);
    }

    [Theory]
    [InlineData(true, 1f)]
    [InlineData(false, 0.5f)]
    public void DriftCountsTheRoadInATurnAndHalfOnAStraight(bool turn, float share)
    {
        StartRace();
        EngineLoop.RunFrames(60);
        string shown = "";
        // Each ShowDriftStatus event appends its first argument, so the string records the order
        // of drift on and off notices.
        EventManager.RegisterEvent(EventKey.ShowDriftStatus, a => shown += a[0]);
        // After EnterTurn, the first right move starts a drift, StopDrift ends it and the second
        // move starts another, which gives True, False, True.
        Hit(Road("EnterTurn"));
        PlayerManager.EnterHorMove(MoveType.Right);
        EngineLoop.Step();
        PlayerManager.StopDrift();   // a drift that ends before it counts any road
        EngineLoop.Step();
        PlayerManager.EnterHorMove(MoveType.Right);
        // In the straight case LevelTurn leaves the turn before frames run, so the second drift
        // counts road at half rate.
        if (!turn)
            Hit(Road("LevelTurn"));
        EngineLoop.RunFrames(2);
        Assert.Equal("TrueFalseTrue", shown);

        // Baselines are taken after the status checks. If the player then covers 40 units, a turn
        // expects a drift of 40 and a straight expects 20, allowing up to 3 less.
        int d0 = PlayerDrift.DriftDistanceNow, l0 = (int)p.GetPosition();
        EngineLoop.RunFrames(30);
        int expect = (int)(share * ((int)p.GetPosition() - l0));
        Assert.InRange(PlayerDrift.DriftDistanceNow - d0, expect - 3, expect);
        // Stopping the running drift emits the final False.
        PlayerManager.StopDrift();
        EngineLoop.Step();
        Assert.Equal("TrueFalseTrueFalse", shown);
    }

    /// <summary>
    /// state picks the buff or NPC kind; byHead uses the player's BoxHead collider instead of Box;
    /// speedLeft is the share of speed kept; npcAlive says whether the NPC survives. A normal Box
    /// hit keeps 0.9 of the speed, while a head hit leaves 0.
    /// </summary>
    [Theory]
    [InlineData("normal", false, 0.9f, true)]
    [InlineData("normal", true, 0f, true)]
    [InlineData("reverse", false, 0.9f, false)]
    [InlineData("shield", false, 1f, false)]
    [InlineData("phantom", false, 1f, true)]
    [InlineData("sprint", false, 1f, false)]
    [InlineData("police", false, 1f, true)]
    [InlineData("actor", false, 1f, true)]
    public void PlayerHitsAnNpc(string state, bool byHead, float speedLeft, bool npcAlive)
    {
        StartRace();
        BuffManager.Instnace.isShield = state == "shield";
        BuffManager.Instnace.isPhantom = state == "phantom";
        Sprint.isTransform = state == "sprint";
        bool reverse = state == "reverse";
        // Police spawns 3 behind as a Pursue NPC and actor is a Race NPC; the rest are plain NPCs
        // 3 ahead, reversed in the reverse case.
        NPCObject n = state == "police" ? Npc(NAType.Pursue, -3) : Npc(state == "actor" ? NAType.Race : NAType.None, 3, 0, reverse);
        Collider mine = p.MeshModel.transform.Find(byHead ? "BoxHead" : "Box").GetComponent<Collider>();
        float speed = p.GetCurSpeed();
        // The contact carries the chosen player collider and the NPC collider, so a head hit can
        // be told from a body hit.
        p.CarModel.SendMessage("OnCollisionEnter", new Collision(Box(n), new[] { new ContactPoint(Vector3.zero, Vector3.zero, mine, n.Collider) }));

        Assert.Equal(speed * speedLeft, p.GetCurSpeed(), 3);
        Assert.Equal(npcAlive, Alive(n));
        // Only normal and reverse hits animate the player: reverse sets 'turn' and normal sets
        // 'hit'.
        Assert.Equal(state == "normal" || reverse, Anim(p.MeshModel).GetBool(reverse ? "turn" : "hit"));
        // Phantom is the only state that disables the NPC collider.
        Assert.Equal(state != "phantom", n.Collider.enabled);
        // Reverse alone slows time to 0.2 and shows the broken-screen effect.
        Assert.Equal(reverse ? 0.2f : 1f, Time.timeScale);
        Assert.Equal(reverse, CameraEffectMgr.Instance.IsShow(CameraEffect.ScreenBroken));
        // Sprint both lifts the car and sets 'jump'; in every other state both stay off.
        Assert.Equal(Sprint.isTransform, p.CarBody.GetComponent<PlayerKinematics>().IsLifting && Anim(p.MeshModel).GetBool("jump"));
        EngineLoop.RunFrames(60);
        // The NPCs spawned at lateral 0, so after 60 frames only surviving actor and normal NPCs
        // have moved sideways.
        Assert.Equal(state == "actor" || state == "normal", npcAlive && n.GetHorLen() != 0);
        Assert.Equal(Vector3.zero, p.CarBody.transform.localPosition);
    }

    [Fact]
    public void RoadPropAndWarBulletCollisions()
    {
        StartRace();
        RaceLevel.Need.Load(104);
        GKManager.Instance.m_isJustIntoGK = true;
        // RoadMark gets a Tunnel_01 parent instead of Sec; after it is hit, the tunnel flag is
        // expected.
        GameObject middle = Road("RoadMiddle"), turn = Road("EnterTurn"), side = Road("RoadSideL"), mark = Road("RoadMark", "Tunnel_01");
        turn.GetComponentInParent<SceneSet>().roadType = RoadType.TurnLeft;
        Hit(middle);
        Hit(turn);
        // Hitting RoadMiddle deactivates it, and EnterTurn reports the roadType set on its parent
        // SceneSet.
        Assert.True(!middle.activeSelf && p.InTurnRoad && p.InRoadType == RoadType.TurnLeft);
        Hit(Road("LevelTurn"));
        Assert.False(p.InTurnRoad);

        Hit(side);
        // Scraping the side drops the target speed to 60 × PlayerSideWipe.Friction; the
        // OnCollisionExit message restores 60.
        Assert.Equal(60f * PlayerSideWipe.Friction, p.GetTargetSpeed(), 3);
        Assert.True(GameRun.Wait(() => Has(p.MeshModel, "fx_1010")) && Anim(p.MeshModel).GetBool("friction"));
        Hit(p.CarModel, side, "OnCollisionExit");
        Assert.Equal(60f, p.GetTargetSpeed(), 3);

        // On hit, the ScenePoint RoadLen of 200 becomes the player's position.
        mark.AddComponent<ScenePoint>().RoadLen = 200;
        Hit(mark);
        Assert.True(CamerFollow.isInTunnel && p.GetPosition() == 200f);

        GameObject prop = new GameObject("Prop"), bullet = new GameObject("Bullet");
        prop.tag = "Prop";
        prop.AddComponent<ObjectData>().objectId = 7;
        // The prop's objectId is appended to the end of PropEvent.PropGatList.
        Hit(prop);
        Assert.Equal(7, PropEvent.PropGatList[PropEvent.PropGatList.Count - 1]);
        bullet.tag = "MonsterBullet";
        bullet.AddComponent<AmmunitionInfo>().ammunitionData = 50;
        // The bullet's ammunitionData of 50 is taken from HP.
        Hit(bullet);
        Assert.Equal(p.MaxHP - 50, p.HP);
    }

    [Fact]
    public void NpcsBlockEludeAndPursue()
    {
        StartRace();
        // Block starts 50 ahead at +5, elude 20 ahead at -5 and police 10 behind at +5; a plain
        // NPC sits 40 ahead at -5.
        NPCObject block = Npc(NAType.Block, 50, 5), elude = Npc(NAType.Elude, 20, -5), police = Npc(NAType.Pursue, -10, 5);
        Npc(NAType.None, 40, -5);
        EngineLoop.RunFrames(10);
        Assert.True(block.GetHorLen() < 5 && elude.GetHorLen() > -4);
        // Within 10 frames the block has turned its mesh to a yaw of 345 degrees, that is -15.
        Assert.Equal(345f, block.MeshModel.transform.localEulerAngles.y, 2);

        // Police must get ready to hit within 300 frames, matched to the player's lane with a gap
        // (police minus player) of PursueStopLen to PursueStopLen + 3. It must then be gone within
        // 120 more frames.
        Assert.True(EngineLoop.RunUntil(() => police.policeCanHit, 300));
        Assert.Equal(p.GetHorLen(), police.GetHorLen(), 2);
        Assert.InRange(police.GetPosition() - p.GetPosition(), Config.PursueStopLen, Config.PursueStopLen + 3);
        Assert.True(EngineLoop.RunUntil(() => !Alive(police), 120));
    }

    [Fact]
    public void RaceNpcRamsTheCarAhead()
    {
        StartRace();
        CsvTable<RaceAi>.GetRow(201).Params = "100,1.2";   // always rams, at 1.2 times its speed
        NPCObject slow = Npc(NAType.None, 40), racer = Npc(NAType.Race, 10);
        // The racer starts 30 behind the slow NPC and must reach it within 90 frames; after
        // ramming, its speed is 55 × 1.2 = 66.
        Assert.True(EngineLoop.RunUntil(() => racer.GetPosition() >= slow.GetPosition(), 90));
        Assert.Equal(55f * 1.2f, NpcSpeed(racer), 3);
    }

    [Fact]
    public void RaceNpcPicksAProp()
    {
        StartRace();
        bool picked = false;
        // The pick is detected only through a log message that starts with this prefix.
        Application.logMessageReceived += (c, s, t) => picked |= c.StartsWith("拾取道具");
        Npc(NAType.Race, 5);
        Assert.True(EngineLoop.RunUntil(() => picked, 120));
    }

    /// <summary>
    /// The distance picks the band: -20 falls in row 101's -1000..0 band and 20 in row 102's
    /// 0..1000 band, giving 30 × 0.8 = 24 and 30 × 1.2 = 36. At 1500 neither band applies, so
    /// MaxSpeed stays 30.
    /// </summary>
    [Theory]
    [InlineData(-20f, 0.8f)]
    [InlineData(20f, 1.2f)]
    [InlineData(1500f, 1f)]
    public void RaceAiPicksTheWeightedPropOfTheBand(float ahead, float speed)
    {
        StartRace();
        NPCObject n = Npc(NAType.None, ahead);
        RacePickProp pick = new RacePickProp();
        pick.Init(n, null);
        pick.AddRaceAI(new RaceAi { ID = 101, Distance = new[] { -1000, 0 }, Params = "0:0;1:4" });
        pick.AddRaceAI(new RaceAi { ID = 102, Distance = new[] { 0, 1000 }, Params = "0:4;1:0" });
        pick.PickProp();
        Assert.Equal(30f * speed, n.NpcModel.GetComponent<CarMove>().MaxSpeed, 3);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void PickingAMissileDropsTheShield(bool missile)
    {
        StartRace();
        // (The next start loads the table again.)
        CsvTable<RaceAi>.GetRow(101).Params = CsvTable<RaceAi>.GetRow(102).Params = "0:1";
        CsvTable<RaceAi>.GetRow(401).Params = "100";
        NPCObject n = Npc(NAType.None, 5);
        NpcRace race = (NpcRace)NABase.CreateNpcAi(NAType.Race, n);
        RacePickProp pick = new RacePickProp();
        pick.Init(n, race);
        // A single band covering -1000..1000 first picks with Params 3:1, then with 2:1 or 0:1.
        // After a 3 s update, the NPC shield must be gone only when the second pick was the
        // missile.
        pick.AddRaceAI(new RaceAi { ID = 103, Distance = new[] { -1000, 1000 }, Params = "3:1" });
        pick.PickProp();
        pick.raceAIList[0].Params = missile ? "2:1" : "0:1";
        pick.PickProp();
        race.NpcUpdate(3f);
        Assert.Equal(!missile, BuffManager.Instnace.isNpcShield);
    }

    [Fact]
    public void SecondNpcShieldRunsItsFullTime()
    {
        StartRace();
        CsvTable<RaceAi>.GetRow(101).Params = CsvTable<RaceAi>.GetRow(102).Params = "0:1";   // picks no missile
        CsvTable<RaceAi>.GetRow(401).Params = "100";
        NPCObject n = Npc(NAType.None, 400);   // still ahead of the player in 6 s
        NpcRace race = (NpcRace)NABase.CreateNpcAi(NAType.Race, n);
        race.AddShield(2);
        race.NpcUpdate(3f);
        EngineLoop.RunFrames(90);
        // Keeps the current shield effect so a replaced effect can be told from the same one.
        Transform first = ToolDispose.GetChild(n.MeshModel.transform, "fx_1031(Clone)");
        race.NpcUpdate(3f);
        EngineLoop.RunFrames(90);   // 6 s after the first shield (5 s), 3 s into the second
        Assert.True(first == null && Has(n.MeshModel, "fx_1031"));
    }

    [Fact]
    public void PlayerMissileLocksChasesAndKillsAnNpc()
    {
        StartRace();
        NPCObject actor = Npc(NAType.Race, 10, 4), other = Npc(NAType.None, 80);
        GameObject m = Fire(FireCar.Player);
        CarMove move = m.transform.parent.GetComponent<CarMove>();
        // The lock marker under the missile's parent is shown as soon as the missile exists.
        Assert.True(m.transform.parent.Find("lock").gameObject.activeSelf);
        // It steers into the actor's lane (4), however far the actor has run while it loaded.
        Assert.True(EngineLoop.RunUntil(() => Mathf.Abs(move.HorLen - 4f) < 0.01f, 90));
        // Hitting the other NPC's Box with the missile removes that NPC.
        Hit(m, Box(other));
        Assert.False(Alive(other));
    }

    /// <summary>
    /// onNpc chooses the target: the player fires at the race NPC, or an NPC fires at the player;
    /// shield puts a shield on that target first.
    /// </summary>
    [Theory]
    [InlineData(true, false)]
    [InlineData(true, true)]
    [InlineData(false, false)]
    [InlineData(false, true)]
    public void MissileHitSlowsOrBreaksTheShield(bool onNpc, bool shield)
    {
        StartRace();
        NPCObject actor = Npc(NAType.Race, 10);
        GameObject mesh = onNpc ? actor.MeshModel : p.MeshModel;
        // The NPC gets its shield through UseShield, the player through buff 1007 created with 5.
        if (shield && onNpc)
        {
            UseShield s = new UseShield();
            s.Init(actor, null);
            s.ShieldStart();
        }
        else if (shield)
            BuffFactory.CreateBuff(1007, 5).OnBuffStart();
        Assert.True(GameRun.Wait(() => Has(mesh, "fx_1031") == shield));
        GameObject m = Fire(onNpc ? FireCar.Player : FireCar.NPC);
        float speed = onNpc ? NpcSpeed(actor) : p.GetCurSpeed();
        Hit(m, onNpc ? Box(actor) : p.MeshModel.transform.Find("Box").gameObject);

        // Without a shield the hit keeps 0.1 of the speed and sets 'rotate'; with one, the speed
        // is kept and the shield effect is replaced by two others.
        Assert.Equal(speed * (shield ? 1f : 0.1f), onNpc ? NpcSpeed(actor) : p.GetCurSpeed(), 3);
        Assert.Equal(!shield, Anim(mesh.transform.parent.gameObject).GetBool("rotate"));
        Assert.False(BuffManager.Instnace.isNpcShield);
        Assert.True(GameRun.Wait(() => m == null && (shield ? Has(mesh, "fx_1032") && Has(mesh, "fx_1033") && !Has(mesh, "fx_1031") : Has(mesh, "fx_2022"))));
    }

    [Fact]
    public void SpecialNpcFlashesAndTestScriptsRun()
    {
        StartRace();
        NPCObject n = Npc(NAType.Race, 10);
        Material mat = n.MeshModel.GetComponent<Renderer>().material;
        new SpNPC(n);
        // Constructing SpNPC is enough: the NPC is marked MissileOverTake and stopped.
        Assert.True(n.MissileOverTake && NpcSpeed(n) == 0);
        EngineLoop.RunFrames(3);
        Assert.NotEqual(new Color(0.3f, 0f, 0f, 1f), mat.color);
        Assert.True(GameRun.Wait(() => Has(Box(n), "fx_1003")));
        EngineLoop.RunFrames(90);
        Assert.False(n.MissileOverTake);
        // After 90 more frames the flag clears and the renderer is back on the NPC's own material
        // shader, which is not Transparent/Diffuse.
        Assert.Equal(n.NpcMat.shader, n.MeshModel.GetComponent<Renderer>().material.shader);
        Assert.NotEqual("Transparent/Diffuse", n.NpcMat.shader.name);

        GameObject turn = new GameObject("EnterTurn");
        // CollisionTest deactivates an EnterTurn object it collides with.
        Hit(new GameObject("CT").AddComponent<CollisionTest>().gameObject, turn);
        Assert.False(turn.activeSelf);
        CharacterControllerTest cc = new GameObject("CC").AddComponent<CharacterControllerTest>();
        EngineLoop.RunFrames(3);
        // CharacterControllerTest reaches z 12 within three frames.
        Assert.Equal(12f, cc.transform.position.z, 3);

        new Warning().PlayWarning();
        // PlayWarning instantiates UIWarning under the UI root.
        Assert.NotNull(UIManager.Instance.root.Find("UIWarning(Clone)"));
    }
}
