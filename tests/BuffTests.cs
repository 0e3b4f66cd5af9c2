/*
 * Tests buffs built by BuffFactory from their Buff table rows and started with OnBuffStart. Their
 * effects are read through the player's target speed, HUD objects, sounds, camera effects and
 * BuffManager flags while EngineLoop advances frames and game time. Most tests first start a race
 * through GameRun so a player is on the road. Timed buffs are checked again once enough frames
 * have passed for them to end by themselves.
 */
using UnityEngine;
using Xunit;

public class BuffTests
{
    // A started game with the player on the road, as a level has it when a prop is picked up.
    static PlayerObject StartRace()
    {
        return GameRun.StartRace();
    }

    static void RunTo(float time)
    {
        // Steps frames until game time reaches the target, stopping after 1000 frames.
        EngineLoop.RunUntil(() => Time.time >= time, 1000);
    }

    static BuffBase StartBuff(int id, float time)
    {
        // CreateBuff only builds the buff from its row; OnBuffStart applies it.
        BuffBase buff = BuffFactory.CreateBuff(id, time);
        buff.OnBuffStart();
        return buff;
    }

    static bool Has(Transform parent, string child)
    {
        return ToolDispose.GetChild(parent, child) != null;
    }

    static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        EngineLoop.Step();
        Input.SetKey(key, false);
        EngineLoop.Step();
    }

    [Fact]
    public void TimedBuffShowsAppliesAndEndsByItself()
    {
        PlayerObject p = StartRace();
        StartBuff(1013, 2f);

        // Buff 1013 for 2 seconds shows its seconds as hint text and raises the target speed from
        // 60 to 117.
        Assert.Equal("2", GameObject.Find("BuffHint_1013").GetComponent<UILabel>().text);
        Assert.Equal(117f, p.GetTargetSpeed(), 2);
        Assert.Equal("missile_fire", AudioManager.Instance.curAudioSourceOneShot.lastOneShotClip.name);
        Assert.True(CameraEffectMgr.Instance.IsShow(CameraEffect.SpeedLine));
        Assert.True(MotionBlurMgr.Instance.IsOpen);
        Assert.True(GameRun.Wait(() => Has(p.MeshModel.transform, "fx_1030(Clone)")));
        Assert.NotNull(GameObject.Find("BuffTimer_1013"));

        // 70 frames outlast the 2 seconds: speed is back at 60 and the effects, timer and hint
        // shown at the start are gone.
        EngineLoop.RunFrames(70);
        Assert.Equal(60f, p.GetTargetSpeed(), 2);
        Assert.False(Has(p.MeshModel.transform, "fx_1030(Clone)"));
        Assert.Null(GameObject.Find("BuffTimer_1013"));
        Assert.Null(GameObject.Find("BuffHint_1013"));
        Assert.False(CameraEffectMgr.Instance.IsShow(CameraEffect.SpeedLine));
        Assert.False(MotionBlurMgr.Instance.IsOpen);
    }

    [Fact]
    public void InstantBuffActsAtOnceWithoutHintOrCount()
    {
        PlayerObject p = StartRace();
        p.HP = 100;
        int revive = Save.GetPackData().ReviveCount;

        // A time of 0 gives instant buffs: 2001 takes HP from 100 to 200 and 2002 adds one revive.
        BuffBase hp = StartBuff(2001, 0f);
        StartBuff(2002, 0f);
        EngineLoop.RunFrames(3);

        Assert.IsType<DataBuff>(hp);
        Assert.Equal(200, p.HP);
        Assert.Equal(revive + 1, Save.GetPackData().ReviveCount);
        Assert.Null(GameObject.Find("BuffHint_2001"));
        Assert.True(hp.BuffTimer != null); // a count that ran would have removed it
    }

    // Whether the special effect is showing, read where the game reads it.
    static bool EffectOn(int special, PlayerObject p)
    {
        BuffManager m = BuffManager.Instnace;
        switch (special)
        {
            case 1: return m.isMagnet && ToolDispose.GetChild(p.CarBody.transform, "magnet").gameObject.activeSelf;
            case 2: return m.isPhantom;
            case 3: return Camera.main.transform.position.z < p.CarModel.transform.position.z - 8f;
            case 4: return MotionBlurMgr.Instance.IsOpen;
            case 5: return CameraEffectMgr.Instance.IsShow(CameraEffect.SpeedLine);
            case 6: return m.GetBuffInfo().MaxSpeed == 7f;
            case 7: return ShootManager.Instance.GetWeaponShot(3006) == 1;
            case 8: return GameObject.Find("HUD_SpeedUp") != null;
            case 9: return GameObject.Find("HUD_SpeedCut") != null;
            case 10: return m.isShield;
            case 11: return !p.MeshModel.GetComponentInChildren<Renderer>().enabled;
            default: return Fly.isInFly;
        }
    }

    [Theory]
    [InlineData(1001, 1, false)]
    [InlineData(1002, 2, false)]
    [InlineData(1003, 3, false)]
    [InlineData(1004, 4, false)]
    [InlineData(1005, 5, false)]
    [InlineData(1006, 6, false)]
    [InlineData(1008, 7, true)]
    [InlineData(1009, 8, false)]
    [InlineData(1010, 9, false)]
    [InlineData(1007, 10, false)]
    [InlineData(1011, 11, false)]
    [InlineData(1012, 12, false)]
    public void SpecialEffectIsOnWhileItsBuffLasts(int buffId, int special, bool stays)
    {
        PlayerObject p = StartRace();
        CameraEffectMgr.Instance.Clear();
        MotionBlurMgr.Instance.Init();
        PeiJianDispose.instance.atbs.ot = 7f;
        int shots = ShootManager.Instance.GetWeaponShot(3006);
        ShootManager.Instance.UseWeapon(3006, -shots);

        StartBuff(buffId, 2f);
        // 30 frames into the 2-second buff its effect must be on; 120 frames later the buff has
        // ended and only 1008's shot is expected to stay.
        EngineLoop.RunFrames(30);
        Assert.True(EffectOn(special, p));

        EngineLoop.RunFrames(120);
        Assert.Equal(stays, EffectOn(special, p));
    }

    [Fact]
    public void FlyOpensWingRisesAndComesBackDown()
    {
        PlayerObject p = StartRace();
        Transform body = p.CarBody.transform;
        float t0 = Time.time;
        StartBuff(1012, 3f);

        // 15 frames into a 3-second flight the body is not yet scaled, while the wing model is
        // being attached.
        EngineLoop.RunFrames(15);
        Assert.Equal(1f, body.localScale.y, 3);
        Assert.True(GameRun.Wait(() => Has(p.CarModel.transform, "wing_400010(Clone)")));

        // At 2.2 seconds the car is flying: body scaled and raised to 1.5, target speed 120.
        RunTo(t0 + 2.2f);
        Assert.Equal(1.5f, body.localScale.y, 3);
        Assert.Equal(1.5f, body.localPosition.y, 3);
        Assert.Equal(120f, p.GetTargetSpeed(), 2);

        // By 4.7 seconds it has landed with scale, position and speed restored; the wing is only
        // removed by 8.5 seconds.
        RunTo(t0 + 4.7f);
        Assert.False(Fly.isInFly);
        Assert.Equal(1f, body.localScale.y, 3);
        Assert.Equal(0f, body.localPosition.y, 3);
        Assert.Equal(0f, body.localPosition.z, 3);
        Assert.Equal(60f, p.GetTargetSpeed(), 2);
        RunTo(t0 + 8.5f);
        Assert.False(Has(p.CarModel.transform, "wing_400010(Clone)"));
    }

    [Fact]
    public void FlyEndingBeforeTheWingOpensNeverLifts()
    {
        PlayerObject p = StartRace();
        float t0 = Time.time;
        // A 0.5-second flight ends before the wing opens, so the body never lifts and no wing is
        // left.
        StartBuff(1012, 0.5f);

        RunTo(t0 + 3f);
        Assert.False(Fly.isInFly);
        Assert.Equal(1f, p.CarBody.transform.localScale.y, 3);
        Assert.Equal(0f, p.CarBody.transform.localPosition.y, 3);
        Assert.False(Has(p.CarModel.transform, "wing_400010(Clone)"));
    }

    [Fact]
    public void SprintTransformsTheCarAndBack()
    {
        PlayerObject p = StartRace();
        Transform body = p.MeshModel.transform.FindChild("body");
        Animator anim = body.GetComponent<Animator>();
        // Built directly rather than through BuffFactory, and driven by SpBuffStart and SpBuffEnd.
        Sprint sprint = new Sprint(5f);

        sprint.SpBuffStart();
        Assert.True(BuffManager.Instnace.IsSprint());
        Assert.True(anim.GetBool("transform"));
        Assert.Equal(1000000f, p.GetAtk());
        Assert.True(GameRun.Wait(() => Has(body, "fx_1004(Clone)") && anim.GetBool("run")));
        Assert.Equal("transform", AudioManager.Instance.curAudioSourceOneShot.lastOneShotClip.name);

        sprint.SpBuffEnd();
        Assert.True(anim.GetBool("transform_car"));
        // The end first sets transform_car; IsSprint clears only afterwards, within 300 frames,
        // when attack is back to 10 and TryTransorm succeeds again.
        Assert.True(EngineLoop.RunUntil(() => !BuffManager.Instnace.IsSprint(), 300));
        Assert.Equal(10f, p.GetAtk());
        Assert.True(p.TryTransorm());
    }

    [Fact]
    public void BuffObjectIsATaggedCubeAtItsPlace()
    {
        GameRun.NewPersistentFolder();
        new BuffObject(1001, 2);

        GameObject cube = GameObject.FindGameObjectWithTag("Buff");
        Assert.Equal("1001", cube.name);
        Assert.Equal(new Vector3(0, 1, 150), cube.transform.position);
        Assert.NotNull(cube.GetComponent<BoxCollider>());
    }

    [Fact]
    public void BuffTestPanelKeys()
    {
        StartRace();
        BuffTest panel = new GameObject("BuffTest").AddComponent<BuffTest>();
        int revive = Save.GetPackData().ReviveCount;
        // Shooting is stopped and the video list emptied first, so the checks below see only what
        // the key presses did.
        ShootManager.Instance.StopPlayerShoot(0);
        GKVideo.videos.Clear();

        Press(KeyCode.Alpha1);
        Press(KeyCode.Alpha2);
        Press(KeyCode.Alpha4);
        // The four presses run before their results are checked together; pressing F2 again
        // switches showHp back off.
        Press(KeyCode.F2);

        Assert.Equal(revive + 1, Save.GetPackData().ReviveCount);
        Assert.Equal("12345/12340", GKVideo.videos[1].url);
        Assert.Equal(100000f, GKVideo.videos[1].value);
        Assert.True(ShootManager.Instance.IsPlayerShoot);
        Assert.Equal(Save.GetWeaponSaveData().CurrentId, ShootManager.Instance.CurWeaponId);
        Assert.True(panel.showHp);
        Press(KeyCode.F2);
        Assert.False(panel.showHp);
    }

    [Fact]
    public void OverlappingBuffsAddUpAndDropOnEnd()
    {
        PlayerObject p = StartRace();
        StartBuff(1009, 1f);
        // Overlapping 1009 for 1 s and 1013 for 3 s add up to MaxSpeed 50, PerMaxSpeed 0.5 and
        // Accelerate 15, for a target speed of 165.
        StartBuff(1013, 3f);

        BuffInfo info = BuffManager.Instnace.GetBuffInfo();
        Assert.Equal(50f, info.MaxSpeed, 3);
        Assert.Equal(0.5f, info.PerMaxSpeed, 3);
        Assert.Equal(15f, info.Accelerate, 3);
        Assert.Equal(165f, p.GetTargetSpeed(), 2);

        // 45 frames outlast 1009 only: MaxSpeed falls to 30 and the target to 117, as with 1013
        // alone.
        EngineLoop.RunFrames(45);
        Assert.Equal(30f, BuffManager.Instnace.GetBuffInfo().MaxSpeed, 3);
        Assert.Equal(117f, p.GetTargetSpeed(), 2);
    }

    [Fact]
    public void BuffEndsAfterItsTimeButNotDuringPause()
    {
        StartRace();
        BuffBase buff = StartBuff(1002, 1f);

        // While paused the buff's remaining time stays fixed, even over 90 frames.
        global::Main.Puase(true);
        float left = buff.BuffTimer.buffTime;
        EngineLoop.RunFrames(90);
        Assert.True(BuffManager.Instnace.isPhantom);
        Assert.Equal(left, buff.BuffTimer.buffTime);

        global::Main.Puase(false);
        // After resuming, the 1-second buff is still on at 25 frames and gone by 35.
        EngineLoop.RunFrames(25);
        Assert.True(BuffManager.Instnace.isPhantom);
        EngineLoop.RunFrames(10);
        Assert.False(BuffManager.Instnace.isPhantom);
    }

    [Fact]
    public void UnknownBuffTypeGivesNoBuff()
    {
        StartRace();
        // Adds row 9001 to the shared table with BuffType 3, for which CreateBuff gives null.
        CsvTable<Buff>.GetTable()[9001] = new Buff { ID = 9001, BuffType = 3 };

        Assert.Null(BuffFactory.CreateBuff(9001, 1f));
    }
}
