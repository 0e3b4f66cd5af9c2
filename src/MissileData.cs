/*
 * Missile speeds are taken from the player's target speed plus Config offsets. For example, a
 * target speed of 80.6 truncates to 80, so a MisMaxSpeed of 30 gives a MaxSpeed of 110.
 */
using UnityEngine;

public class MissileData
{
    public int MaxSpeed;
    public int Acc;
    public int CornerSpeed;

    public void Init()
    {
        MaxSpeed = (int) PlayerManager.GetPlayer().GetTargetSpeed() + Config.MisMaxSpeed;
        Acc = (int) PlayerManager.GetPlayer().GetTargetSpeed() + Config.MisAcSpeed;
        CornerSpeed = (int) PlayerManager.GetPlayer().GetTargetSpeed() + Config.MisTurnSpeed;
    }
}
