/*
 * Buff effect that sets BuffManager's isShield flag at start and clears it at end.
 */
using UnityEngine;

public class Shield : BuffEffect
{
    public Shield()
    { }

    public override void OnStart()
    {
        BuffManager.Instnace.isShield = true;
    }

    public override void OnEnd()
    {
        BuffManager.Instnace.isShield = false;
    }


}
