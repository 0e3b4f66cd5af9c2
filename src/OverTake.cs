/*
 * Buff effect that raises the buff info's MaxSpeed by the part attribute ot at start; ending does
 * nothing.
 */
using UnityEngine;

public class OverTake : BuffEffect
{
    public OverTake() { }

    public override void OnStart()
    {
        BuffManager.Instnace.GetBuffInfo().MaxSpeed += PeiJianDispose.instance.atbs.ot;
    }

    public override void OnEnd()
    {
    }




}
