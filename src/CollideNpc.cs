/*
 * Resolves the car hitting an NPC. Execute ignores overtaken NPCs and protected police, bumps
 * actor NPCs without damage, and turns missile-marked ones into overtakes. Otherwise it plays an
 * impact effect and hits the NPC with the player's attack. The result of that hit chooses between
 * a crash (audio and player knockback, plus slow motion, a broken-screen effect and a finishing
 * hit for oncoming NPCs) and a sprint smash. Timed callbacks later restore the player's move
 * effect and the normal time scale.
 */
using UnityEngine;

public class CollideNpc
{
    public CollideNpc()
    {
    }

    public void Execute(ObjectData pObjectData, GameObject pThisColliderObj)
    {
        NPCObject tNpcObject = NPCManager.GetNpcObject(pObjectData.objectId);
        if (tNpcObject == null)
        {
            return;
        }
        // A head hit means the car's own colliding part is named BOXHEAD in any letter case; it
        // gives the NPC a sideways speed factor of 0.1 instead of 1.
        bool tByHead = pThisColliderObj != null && pThisColliderObj.name.ToUpper().Equals("BOXHEAD");
        tNpcObject.hitHorSpeed = tByHead ? 0.1f : 1;

        if (tNpcObject.beOverTake)
        {
            return;
        }
        if (tNpcObject.IsPolice && !tNpcObject.policeCanHit)
        {
            return;
        }
        if (tNpcObject.IsActor)
        {
            tNpcObject.HitNpc(0 ,true, false);
            return;
        }
        if (tNpcObject.MissileOverTake)
        {
            OverTakeCar.TryOverTake(pObjectData.objectId);
            return;
        }

        PlayerObject player = PlayerManager.GetPlayer();
        FxLoder fxLoader = new FxLoder();
        fxLoader.LoadFx(1002, player.CarBody.transform, 1.0f, true);
        fxLoader.SexFxLocalVector3(new Vector3(0f, 0.3f, 1.65f));

        bool isNotHit = tNpcObject.HitNpc(player.GetAtk(), true, false);
        // HitNpc returning false leads to the crash handling; a true result only matters during a
        // sprint.
        if (!isNotHit)
        {
            AudioManager.Instance.PlayAudio(Config.SpeedLowAudio);
            AudioManager.Instance.PlayAudio(Config.ImpactAudio);
            if (tNpcObject.IsReverse)
            {
                // Phantom disables the oncoming NPC's collider and skips the crash, though the
                // impact audio above has already played.
                if (BuffManager.Instnace.isPhantom)
                {
                    tNpcObject.Collider.enabled = false;
                    return;
                }

                PlayerHitNpc(tByHead, true);
                PlaySlowMotion();
                CameraEffectMgr.Instance.Show(CameraEffect.ScreenBroken);
                tNpcObject.HitNpc(1000000, false, true);
            }
            else
            {
                PlayerHitNpc(tByHead ,false);
            }
        }
        else
        {
            if (BuffManager.Instnace.IsSprint())
            {
                if (tNpcObject.IsActor)
                {
                    SpNPC spNPC = new SpNPC(tNpcObject);
                    OverTakeCar.TryOverTake(pObjectData.objectId);
                    return;
                }
                else
                {
                    tNpcObject.HitNpc(1000000, true, false);
                }
            }
        }
    }

    /// <summary>
    /// Knockback is 0.9 for a body hit and 0 for a head hit, and turn picks the turn animation over
    /// the normal hit one. The move effect is hidden here and shown again by OpenBinMoveFx through
    /// the TimeManager callback.
    /// </summary>
    private void PlayerHitNpc(bool pHitByHead ,bool turn)
    {
        PlayerObject tPlayerObject = PlayerManager.GetPlayer();
        if (tPlayerObject == null)
        {
            return;
        }
        ToolDispose.Vibrate();

        OverTakeCar.ResetOverTake();
        GKManager.Instance.HitNpc();
        if (!pHitByHead)
        {
            tPlayerObject.HitNpc(0.9f);
        }
        else
        {
            tPlayerObject.HitNpc(0f);
        }

        PlayerManager.GetPlayer().BinMoveFx.SetActive(false);
        TimeManager.AddTimeBack(new TimeBackHandle(this.OpenBinMoveFx), 0f, 0.5f, 1);
        tPlayerObject.playerAnimator.StopFrictionAnim();
        if (turn)
        {
            tPlayerObject.playerAnimator.PlayTurnAnim(null ,null);
        }
        else
        {
             tPlayerObject.playerAnimator.PlayHitInNoramlAnim(null, null);
        }
    }
    public void OpenBinMoveFx(object args)
    {
        PlayerObject tPlayerObject = PlayerManager.GetPlayer();
        if (tPlayerObject != null)
        {
            tPlayerObject.BinMoveFx.SetActive(true);
        }
    }
    /// <summary>
    /// Returns true when pInvProb exceeds 1; otherwise it returns true with chance pInvProb from
    /// Random.value, so 0.3 gives about 30%.
    /// </summary>
    private bool GetInv(float pInvProb)
    {
        if (pInvProb > 1)
        {
            return true;
        }
        float rate = UnityEngine.Random.value;
        if (rate < pInvProb)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Config.SlowMotion[0] is the time scale, and the callback delay is that value times
    /// SlowMotion[1]: 0.2 and 2 give a scale of 0.2 and a delay of 0.4.
    /// </summary>
    private void PlaySlowMotion()
    {
        Time.timeScale = Config.SlowMotion[0];
        float tTime = Config.SlowMotion[0] * Config.SlowMotion[1];

        TimeManager.AddTimeBack(new TimeBackHandle(PlayNormalMotion), 0, tTime, 1, null);
    }

    private void PlayNormalMotion(params object[] args)
    {
        Time.timeScale = 1;
        PlayerObject tPlayerObject = PlayerManager.GetPlayer();

        TimeManager.RemoveTimeBack(PlayNormalMotion);
    }

}
