/*
 * Buff effect that shows the speed-line camera effect at start and hides it at end.
 */
using UnityEngine;

public class SpeedLine : BuffEffect
{
    public SpeedLine()
    { }

    public override void OnStart()
    {
        CameraEffectMgr.Instance.Show(CameraEffect.SpeedLine);
    }

    public override void OnEnd()
    {
        CameraEffectMgr.Instance.Hide(CameraEffect.SpeedLine);
    }
}
