/*
 * Exercises combat in a started race: monsters made, paused and deleted through MonsterMgr and
 * WaveMgr, damage from bullets, skills, other monsters and the player's car, the monster and boss
 * HP bars, skill locking, the boss event listeners and the level settlement. Every test opens with
 * StartRace, which boots a fresh game and clears all monsters, so the tests expect monster ids to
 * start again at 1. Collisions are built by hand and delivered with SendMessage. EngineLoop.Step
 * and RunFrames then advance frames, so that timers, camera shake and delayed removals can run
 * before the asserts. Settle drives the settlement through EventManager and returns the RewardInfo
 * it reports.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

// Monsters, their collisions and HP bar, skills, the boss listeners and the level settlement.
public class CombatTests
{
    /// <summary>
    /// Points the web client at a local port before the game starts, then removes any monster the
    /// start created, so each test counts monsters and ids from an empty manager.
    /// </summary>
    static PlayerObject StartRace()
    {
        U3dWebClient.ServerUrl = "http://127.0.0.1:1";
        PlayerObject player = GameRun.StartRace();
        MonsterMgr.Instance.ClearAllMonster();
        return player;
    }

    // The follow camera off its place behind the car at the end of the frame.
    static bool Shaken()
    {
        // The comparison is exact: any offset from (0, 3.5, -7) behind the car counts as a shake,
        // so call this only after the frame that should have settled the camera.
        return Camera.main.transform.position != PlayerManager.GetPlayer().CarModel.transform.position + new Vector3(0f, 3.5f, -7f);
    }

    // After its first frame: MonsterEvent reads the layers in Start.
    static MonsterObject NewMonster(int templeId)
    {
        MonsterObject monster = MonsterMgr.Instance.CreateMonster(templeId);
        EngineLoop.Step();
        return monster;
    }

    /// <summary>
    /// Reads the id the manager gave the monster, kept in ObjectData on its GameObject; this is the
    /// id GetMonster looks up.
    /// </summary>
    static int Id(MonsterObject m) { return m.gameObject.GetComponent<ObjectData>().objectId; }

    /// <summary>
    /// The tag both names the object and marks what kind of hit it is ("Bullet" or "Skill").
    /// AmmunitionInfo carries the damage: Shot("Bullet", 30) takes a 300 HP monster to 270.
    /// </summary>
    static GameObject Shot(string tag, int damage)
    {
        GameObject go = new GameObject(tag);
        go.tag = tag;
        go.AddComponent<BoxCollider>();
        go.AddComponent<AmmunitionInfo>().ammunitionData = damage;
        return go;
    }

    static void Hit(GameObject target, GameObject other)
    {
        // Calls the target's OnCollisionEnter handlers directly, with no physics step; the one
        // default contact point is there in case a handler reads a contact.
        target.SendMessage("OnCollisionEnter", new Collision(other, new ContactPoint[] { new ContactPoint() }));
    }

    [Fact]
    public void MonstersAreCreatedFoundPausedAndDeleted()
    {
        StartRace();
        // The wave's two templates become monsters 1 and 2 in that order, and 300 is template
        // 1002's starting HP.
        WaveMgr.Instance.CreateWave(1001, 1002);
        MonsterObject first = MonsterMgr.Instance.GetMonster(1), second = MonsterMgr.Instance.GetMonster(2);
        Assert.Equal(300, second.HP);

        // Pausing must freeze monster movement and also pause the waves: z stays the same over ten
        // frames, and after unpausing it grows, so monsters advance along +z.
        MonsterMgr.Instance.Pause(true);
        float z = first.gameObject.transform.localPosition.z;
        EngineLoop.RunFrames(10);
        Assert.Equal(z, first.gameObject.transform.localPosition.z);
        Assert.True(WaveMgr.Instance.IsPause());
        MonsterMgr.Instance.Pause(false);
        EngineLoop.RunFrames(10);
        Assert.True(first.gameObject.transform.localPosition.z > z);

        // The wall deletes only real monsters: a Bullet-tagged object whose ObjectData says
        // Monster with id 1 leaves monster 1 in place, while monster 1's own GameObject removes
        // it.
        GameObject wall = new GameObject("Wall"), missile = Shot("Bullet", 10);
        wall.AddComponent<MonsterDestoryWall>();
        missile.AddComponent<ObjectData>().objectId = 1;
        missile.GetComponent<ObjectData>().objectType = ObjectType.Monster;
        wall.SendMessage("OnCollisionEnter", new Collision(missile));
        Assert.NotNull(MonsterMgr.Instance.GetMonster(1));
        wall.SendMessage("OnCollisionEnter", new Collision(first.gameObject));
        Assert.Null(MonsterMgr.Instance.GetMonster(1));
        // The id is passed in an object array, as for a delayed call; called directly, it deletes
        // monster 2 at once, and with both monsters gone the wave is over.
        MonsterMgr.Instance.TryDeletNpcAfterTime(new object[] { 2 });
        Assert.Null(MonsterMgr.Instance.GetMonster(2));
        Assert.True(WaveMgr.Instance.IsWaveOver());

        // Creating a monster caches its prefab. ClearAllMonster drops that cache entry and
        // restarts the ids, so the next monster is id 1 again.
        NewMonster(1001);
        Assert.True(AssetCache.GetInstance().InAssetCache("Monster/Monster1001"));
        MonsterMgr.Instance.ClearAllMonster();
        Assert.False(AssetCache.GetInstance().InAssetCache("Monster/Monster1001"));
        Assert.Equal(1, Id(MonsterMgr.Instance.CreateMonster(1001)));
    }

    [Fact]
    public void BulletsSkillsCarsAndMonstersHurtAMonster()
    {
        StartRace();
        MonsterObject monster = NewMonster(1002);
        GameObject bullet = Shot("Bullet", 30);
        bullet.AddComponent<AOEBehavior>();
        bullet.AddComponent<BulletMove>();
        // A Bullet-tagged shot on the Monster layer counts as a monster's own fire: its hit must
        // neither hurt the monster nor shake the camera.
        GameObject monsterShot = Shot("Bullet", 30);
        monsterShot.layer = LayerMask.NameToLayer("Monster");
        Hit(monster.gameObject, monsterShot);
        Assert.False(Shaken());
        // The player's bullet: 300 - 30 = 270. The bullet is switched off, and after one frame the
        // camera is off its place.
        Hit(monster.gameObject, bullet);
        EngineLoop.Step();
        Assert.Equal(270, monster.HP);   // not 240: the Monster-layer shot is no bullet
        Assert.False(bullet.activeSelf);
        Assert.True(Shaken());

        // A Skill-tagged shot hurts like a bullet: 270 - 70 = 200.
        Hit(monster.gameObject, Shot("Skill", 70));
        Assert.Equal(200, monster.HP);

        MonsterObject fast = NewMonster(1001);
        // The collision is sent to the new monster with the first monster as the other object; the
        // first drops from 200 to 0, and the new one keeps its full 120.
        Hit(fast.gameObject, monster.gameObject);
        Assert.Equal(0, monster.HP);
        Assert.Equal(120, fast.HP);
        // Forty frames are enough for the dead monster's delayed removal and for the shake to end.
        EngineLoop.RunFrames(40);
        Assert.Null(MonsterMgr.Instance.GetMonster(1));   // the slower one, dead a second ago
        Assert.False(Shaken());
    }

    /// <summary>
    /// Each row gives the player state, HP before, HP after and the rammed monster's HP. A ram
    /// costs the player 100 unless a shield or special section blocks it, or the player is already
    /// at 0. The monster dies unless the player is shielded or dead.
    /// </summary>
    [Theory]
    [InlineData("none", 500, 400, 0)]
    [InlineData("shield", 500, 500, 120)]
    [InlineData("special", 500, 500, 0)]
    [InlineData("dead", 0, 0, 120)]
    [InlineData("lowHp", 200, 100, 0)]
    public void ARamFollowsTheShieldSpecialSectionAndHp(string state, int hp, int hpAfter, int monsterHp)
    {
        PlayerObject player = StartRace();
        MonsterObject monster = NewMonster(1001);
        BuffManager.Instnace.isShield = state == "shield";
        // Only the "special" row starts a special section, with 2; the other rows pass 0, and the
        // test expects no section running then.
        SectionMgr.StartSpecial(state == "special" ? 2f : 0f);
        player.HP = hp;
        Hit(monster.gameObject, player.CarModel);
        // BuffManager is shared, so the shield is cleared right after the hit to keep it out of
        // the rest of the test.
        BuffManager.Instnace.isShield = false;
        GameObject tip = GameObject.Find("LowHpTips");
        Assert.Equal(hpAfter, player.HP);
        Assert.Equal(monsterHp, monster.HP);
        // The shown damage is 100 when HP dropped and 0 otherwise. Only the lowHp row (200 down to
        // 100) switches on the LowHpTips child; 500 down to 400 does not.
        Assert.Equal(hp == hpAfter ? 0f : 100f, UIManager.GetUI<UIGame>().damage);
        Assert.Equal(state == "lowHp", tip != null && tip.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(state == "special", SectionMgr.inSpecial);
        // A second ram, on a new monster, must end any special section.
        Hit(NewMonster(1001).gameObject, player.CarModel);
        Assert.False(SectionMgr.inSpecial);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheCarHittingAMonster(bool shield)
    {
        PlayerObject player = StartRace();
        MonsterObject monster = NewMonster(1001);
        BuffManager.Instnace.isShield = shield;
        // A known ShootTime of 10 makes the cost visible: without a shield the hit takes
        // Config.EndLessSheJi[3] off it. With a shield it stays at 10, and the monster (120 HP) is
        // killed.
        ShootTimerManager.ShootTime = 10f;
        player.CarModel.SendMessage("OnCollisionEnter", new Collision(monster.gameObject));
        EngineLoop.Step();
        BuffManager.Instnace.isShield = false;
        Assert.Equal(shield ? 0 : 120, monster.HP);
        Assert.Equal(shield ? 10f : 10f - Config.EndLessSheJi[3], ShootTimerManager.ShootTime);
        Assert.Equal(!shield, Shaken());
        // A hit effect appears under the player's hit point within 60 frames only when unshielded;
        // the sleep gives background loading real time between frames.
        Assert.Equal(!shield, EngineLoop.RunUntil(() => { Thread.Sleep(5); return player.GetHitPonit().childCount > 0; }, 60));
    }

    [Fact]
    public void TheHpBarShowsTheHurtFractionAndHidesASecondAfterTheLastHit()
    {
        StartRace();
        MonsterObject monster = NewMonster(1002);
        // The bar is the first child under HpPoint and stays hidden until the first hit.
        GameObject bar = monster.gameObject.transform.FindChild("HpPoint").GetChild(0).gameObject;
        Assert.False(bar.activeSelf);
        // 75 damage on 300 HP leaves 225, so the bar reads 225 / 300 = 0.75.
        Hit(monster.gameObject, Shot("Bullet", 75));
        Assert.True(bar.activeSelf);
        Assert.Equal(0.75f, bar.GetComponentInChildren<UIProgressBar>().value);
        // The hide countdown runs from the last hit. The bar still shows 27 frames after the
        // second hit (45 after the first) and is gone 33 frames after it.
        EngineLoop.RunFrames(18);
        Hit(monster.gameObject, Shot("Bullet", 30));
        EngineLoop.RunFrames(27);
        Assert.True(bar.activeSelf);
        EngineLoop.RunFrames(6);
        Assert.False(bar.activeSelf);
    }

    [Fact]
    public void SkillsAttackLockSidewaysMovesAndCloseOnDeath()
    {
        StartRace();
        MonsterObject monster = NewMonster(1001);
        MonsterMove move = monster.gameObject.GetComponent<MonsterMove>();
        MonsterSkill skill = monster.gameObject.GetComponent<MonsterSkill>();
        Assert.True(move.CanHorMove);
        // Waits up to 120 frames for the first attack. During the attack, sideways moves are
        // locked, and they are free again once it ends.
        EngineLoop.RunUntil(() => skill.Attacking, 120);
        Assert.False(move.CanHorMove);
        EngineLoop.RunUntil(() => !skill.Attacking, 60);
        Assert.True(move.CanHorMove);

        // While monsters are paused, no attack may start within 120 frames.
        MonsterMgr.Instance.Pause(true);
        Assert.False(EngineLoop.RunUntil(() => skill.Attacking, 120));
        MonsterMgr.Instance.Pause(false);

        MonsterAI ai = monster.gameObject.GetComponent<MonsterAI>();
        // m_Attacking is private to MonsterAI and read by reflection, so renaming that field
        // breaks this check. It turns true within 10 frames of unpausing.
        FieldInfo attacking = typeof(MonsterAI).GetField("m_Attacking", BindingFlags.NonPublic | BindingFlags.Instance);
        Assert.True(EngineLoop.RunUntil(() => (bool)attacking.GetValue(ai), 10));   // its loop runs

        // 1000 damage kills the monster; three frames later neither sideways moves nor attacks
        // come back.
        monster.HitMonster(1000);
        EngineLoop.RunFrames(3);
        Assert.False(move.CanHorMove);
        Assert.False(skill.Attacking);
    }

    /// <summary>
    /// The boss HP bar on UIGame, which the listeners set, show and hide.
    /// </summary>
    static LifeBar Bar() { return UIManager.GetUI<UIGame>().bossHP; }

    // The boss's model as the boss's own code would set it up: door and two weapons (or the sides given).
    static MonsterObject Boss(params string[] sides)
    {
        MonsterObject boss = NewMonster(1002);
        boss.gameObject.AddComponent<Animator>();
        // Each side gets a child named wuqi with its own Animator, so paths such as "WeaponR/wuqi"
        // resolve. FindAnimator runs last, once these children exist under the transform it is
        // given.
        foreach (string side in sides.Length > 0 ? sides : new[] { "WeaponL", "WeaponR" })
        {
            GameObject weapon = new GameObject(side), wuqi = new GameObject("wuqi");
            weapon.transform.parent = boss.gameObject.transform;
            wuqi.transform.parent = weapon.transform;
            wuqi.AddComponent<Animator>();
        }
        boss.gameObject.AddComponent<BossAnimator>().FindAnimator(boss.gameObject.transform);
        return boss;
    }

    [Fact]
    public void TheCamionListenerAnswersTheBossEvents()
    {
        StartRace();
        // Camera effects are cleared and player shooting is switched on first, so the warning and
        // the stop of shooting after OnReady show up as changes.
        CameraEffectMgr.Instance.Clear();
        ShootManager.Instance.ContinuePlayerShoot(1);
        BossEventNotificationCenter center = BossEventNotificationCenter.GetInstance();
        center.AddEventNotificationCenter(BossListenerType.CAMION);
        MonsterObject boss = Boss();
        MonsterMove move = boss.gameObject.GetComponent<MonsterMove>();

        center.PostNotification("OnReady", boss);
        Assert.True(CameraEffectMgr.Instance.IsShow(CameraEffect.Warning));
        Assert.False(ShootManager.Instance.IsPlayerShoot);
        // OnSetData's value becomes the bar's current HP, which OnHurt later counts down from.
        center.PostNotification("OnSetData", boss, 1000);
        Assert.Equal(1000, Bar().CurHP);
        // Sideways moves are locked before OnEnterFinish, so freeing them later can only come from
        // the listener.
        move.SetCanHorMove(false);
        // OnEnterFinish shows the bar, resumes shooting and sets OpenDoor on the boss's root
        // Animator.
        center.PostNotification("OnEnterFinish", boss, boss.gameObject, move);
        Assert.True(Bar().gameObject.activeSelf);
        Assert.True(ShootManager.Instance.IsPlayerShoot);
        Assert.True(boss.gameObject.GetComponent<Animator>().GetBool("OpenDoor"));
        Transform weapon = boss.gameObject.transform.FindChild("WeaponR/wuqi");
        bool weaponsOut = false;
        // Opening the weapons activates each wuqi and sets OpenWeapon at once; the callback comes
        // later.
        boss.gameObject.GetComponent<BossAnimator>().PlayWeaponAnimation(args => weaponsOut = true);
        Assert.True(weapon.gameObject.activeSelf && weapon.GetComponent<Animator>().GetBool("OpenWeapon"));
        // The listener keeps sideways moves locked for at least 40 frames, and frees them by frame
        // 50, when the weapon callback has run too.
        EngineLoop.RunFrames(40);
        Assert.False(move.CanHorMove);
        EngineLoop.RunFrames(10);
        Assert.True(move.CanHorMove && weaponsOut);

        // 250 off 1000 leaves 750, so the bar reads 0.75.
        center.PostNotification("OnHurt", boss, 250);
        Assert.Equal(0.75f, Bar().GetComponentInChildren<UIProgressBar>(true).value);
        // OnLeave hides the bar and stops shooting. The HUD_Weak tip appears on the next frame and
        // HUD_Goodbye within 60 more.
        center.PostNotification("OnLeave", boss, boss);
        Assert.False(Bar().gameObject.activeSelf);
        Assert.False(ShootManager.Instance.IsPlayerShoot);
        EngineLoop.Step();
        Assert.NotNull(HUDRoot.Instance.transform.Find("HUD_Weak"));
        EngineLoop.RunFrames(60);
        Assert.NotNull(HUDRoot.Instance.transform.Find("HUD_Goodbye"));
        // The bar is shown again by hand so that hiding it on OnDie can be seen.
        Bar().gameObject.SetActive(true);
        center.PostNotification("OnDie", boss);
        Assert.False(Bar().gameObject.activeSelf);
    }

    [Fact]
    public void ABossModelMissingAWeaponStillSetsUpAndOpensTheOther()
    {
        StartRace();
        // Only WeaponL is built; setup must still succeed, with that weapon's wuqi starting
        // inactive.
        MonsterObject boss = Boss("WeaponL");
        Transform weapon = boss.gameObject.transform.FindChild("WeaponL/wuqi");
        Assert.False(weapon.gameObject.activeSelf);
        bool weaponsOut = false;
        boss.gameObject.GetComponent<BossAnimator>().PlayWeaponAnimation(args => weaponsOut = true);
        Assert.True(weapon.gameObject.activeSelf && weapon.GetComponent<Animator>().GetBool("OpenWeapon"));
        // With one weapon, the callback comes after a single frame.
        EngineLoop.Step();
        Assert.True(weaponsOut);
    }

    [Theory]
    [InlineData(BossListenerType.CAMION)]
    [InlineData(BossListenerType.HUMMER)]
    public void ARemovedListenerNoLongerAnswers(BossListenerType type)
    {
        StartRace();
        BossEventNotificationCenter center = BossEventNotificationCenter.GetInstance();
        center.AddEventNotificationCenter(type);
        MonsterObject boss = Boss();
        MonsterMove move = boss.gameObject.GetComponent<MonsterMove>();
        // Sideways moves are locked first: after OnEnterFinish only the HUMMER listener has freed
        // them at once, while CAMION waits many frames.
        move.SetCanHorMove(false);
        center.PostNotification("OnReady", boss);
        center.PostNotification("OnSetData", boss, 400);
        center.PostNotification("OnEnterFinish", boss, boss.gameObject, move);
        Assert.Equal(type == BossListenerType.HUMMER, move.CanHorMove);

        // After removal and one frame, no listener exists. OnHurt and OnDie then change nothing:
        // the bar stays at 400 and stays shown.
        center.RemoveEventNotificationCenter();
        EngineLoop.Step();
        Assert.False(center.isExistListener());
        center.PostNotification("OnHurt", boss, 100);
        center.PostNotification("OnDie", boss);
        Assert.Equal(400, Bar().CurHP);
        Assert.True(Bar().gameObject.activeSelf);
    }

    // Settles a level won with 50 base coins, 30 gathered, a gathered coin prop and a chest.
    static RewardInfo Settle(GameType type, bool autoUse, int packId)
    {
        RewardInfo info = null;
        // The handler is registered before the trigger, so the reward raised on AccountInfo is
        // captured; args[0] is the RewardInfo.
        EventManager.RegisterEvent(EventKey.AccountInfo, args => info = (RewardInfo)args[0]);
        UIGame.gt = type;
        // Whether prop 1004 is set to auto use decides, together with the game type, if coins
        // double.
        Save.GetPackData().GetProp(1004).isAutoUsing = autoUse;
        // 30 coins gathered on the road; the settlement reports them as CoinGather.
        PackManager.Coin = 30;
        PropEvent.PropGatList.Clear();
        // One gathered prop 1001; the settlement adds it to the chest's 20, which gives 21.
        PropEvent.PropGatList.Add(1001);
        Dictionary<int, int> chest = new Dictionary<int, int> { { 1001, 20 }, { 1002, 5 }, { 1003, 2 }, { 1004, 3 } };
        EventManager.TriggerEvent(EventKey.GKReward, false, 2, 50, chest, "win", false, packId);
        // The game type is static, so it is put back to Normal for whatever runs next.
        UIGame.gt = GameType.Normal;
        return info;
    }

    [Fact]
    public void TheSettlementFillsThePackAndReportsTheReward()
    {
        StartRace();
        CameraEffectMgr.Instance.Show(CameraEffect.Warning);
        // Console output is captured so the analytics lines the settlement prints can be checked;
        // the old writer is restored right after.
        System.IO.TextWriter console = System.Console.Out;
        System.IO.StringWriter lines = new System.IO.StringWriter();
        System.Console.SetOut(lines);
        RewardInfo info = Settle(GameType.Normal, false, 1);
        System.Console.SetOut(console);

        PackData pack = Save.GetPackData();
        Assert.Equal(UIGKResultGUI.GKRewardLevel.Two, info.RewardLevel);
        Assert.Equal("win", info.result);
        Assert.Equal(21, info.PropDict[1001]);
        // The numbers line up with the chest: 101 coins = 50 base + 30 gathered + 21 of prop 1001.
        // Chest entry 1002 gives 5 diamonds, 1004 gives 3 of that prop, and 1003 gives 2 of part
        // 1.
        Assert.Equal(101, pack.CoinCount);
        Assert.Equal(5, pack.DiamondCount);
        Assert.Equal(3, pack.GetProp(1004).count);
        Assert.Equal(2, Save.GetPeiJianData().pjs.Find(pj => pj.id == 1).count);
        // The settlement empties the gathered-prop list and turns off the warning effect shown
        // before it.
        Assert.Empty(PropEvent.PropGatList);
        Assert.False(CameraEffectMgr.Instance.IsShow(CameraEffect.Warning));
        Assert.Contains("DataEye: DCCoin.gain(关卡结算获得, 金币, 101, 101)", lines.ToString());
        Assert.Contains("DataEye: DCCoin.gain(关卡结算获得, 钻石, 5, 5)", lines.ToString());
    }

    [Theory]
    [InlineData(GameType.Infinite, true, 1, 100, 181)]
    [InlineData(GameType.Infinite, false, 1, 50, 101)]
    [InlineData(GameType.Normal, true, 1, 50, 101)]
    [InlineData(GameType.Infinite, true, 4011, 50, 0)]
    public void CoinsDoubleOnlyInEndlessModeWithTheAutoProp(GameType type, bool autoUse, int packId, int baseCoins, int saved)
    {
        StartRace();
        RewardInfo info = Settle(type, autoUse, packId);
        Assert.Equal(baseCoins, info.CoinBase);
        Assert.Equal(baseCoins * 30 / 50, info.CoinGather);
        Assert.Equal(saved, Save.GetPackData().CoinCount);
    }
}
