/*
 * Handles the car hitting a monster. With a shield up, the monster takes 100000 damage. Otherwise
 * the player gets hit feedback: effect 3002, a shooting-time cut of Config.EndLessSheJi[3], a
 * camera shake and a timed hide of the effect.
 */
using UnityEngine;

public class CollideMonster
{
    private FxLoder m_FxLoder;
    public CollideMonster()
    {
    }

    public void Execute(int monsterId)
    {
        if (BuffManager.Instnace.isShield)
        {
            MonsterObject tMonsterObject = MonsterMgr.Instance.GetMonster(monsterId);
            if (tMonsterObject != null)
                tMonsterObject.HitMonster(100000);
        }
        else
        {
            ShowHitFx(3002);
            ShootTimerManager.ReduceTime(Config.EndLessSheJi[3]);
            CameraEffectMgr.Instance.ShowCameraShake(Camera.main.GetComponent<Camera>().gameObject, 0.24f, 0.01f);
            TimeManager.AddTimeBack(new TimeBackHandle(HideHitFx), 0, 0.5f, 1);
        }
    }

    /// <summary>
    /// A single FxLoder is reused: later hits toggle it off and on to restart it instead of loading
    /// it again.
    /// </summary>
    public void ShowHitFx(int fxId)
    {
        if (m_FxLoder != null)
        {
            m_FxLoder.SetFxObjActive(false);
            m_FxLoder.SetFxObjActive(true);
        }
        else
        {
            m_FxLoder = new FxLoder();
            PlayerObject tOwerObj = PlayerManager.GetPlayer();
            m_FxLoder.LoadFx(fxId ,tOwerObj.GetHitPonit(), true);
        }

    }
    /// <summary>
    /// Unregisters itself so the hide runs once per scheduling.
    /// </summary>
    void HideHitFx(params object[] args)
    {
        if (m_FxLoder != null)
        {
            m_FxLoder.SetFxObjActive(false);
        }
        TimeManager.RemoveTimeBack(HideHitFx);
    }
}
