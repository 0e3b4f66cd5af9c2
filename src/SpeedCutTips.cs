/*
 * Buff effect that plays the SpeedCut HUD tip at the player's hit point when there is one; ending
 * does nothing.
 */
using UnityEngine;

public class SpeedCutTips : BuffEffect
{
    public SpeedCutTips()
    { }

    public override void OnStart()
    {
        Transform pHitPoint = PlayerManager.GetPlayer().GetHitPonit();
        if (pHitPoint)
        {
            HUDRoot.Instance.Play(RaceMissileType.SpeedCut, pHitPoint);
        }
    }

    public override void OnEnd()
    {
    }
}
