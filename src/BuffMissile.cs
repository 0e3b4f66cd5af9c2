/*
 * Buff effect whose start asks ShootManager to use weapon 3006; ending does nothing.
 */
using UnityEngine;

public class BuffMissile : BuffEffect
{

    public override void OnStart()
    {
        ShootManager.Instance.UseWeapon(3006, 1);

    }

    public override void OnEnd()
    {


    }

}
