/*
 * Buff effect that plays the SpeedUp HUD tip at the player's hit point when there is one; ending
 * does nothing.
 */
using UnityEngine;

public class SpeedUpTips : BuffEffect
{
    public SpeedUpTips()
    { }

    public override void OnStart()
    {
        Transform pHitPoint = PlayerManager.GetPlayer().GetHitPonit();
        if (pHitPoint)
        {
            HUDRoot.Instance.Play(RaceMissileType.SpeedUp, pHitPoint);
        }
    }

    public override void OnEnd()
    {
    }
}
