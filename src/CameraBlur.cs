/*
 * Buff effect that turns motion blur on at start and off at end.
 */
using UnityEngine;


public class CameraBlur : BuffEffect
{

    public override void OnStart()
    {
        MotionBlurMgr.Instance.OpenMotionBlur();
    }

    public override void OnEnd()
    {
        MotionBlurMgr.Instance.CloseMotionBlur();
    }
}
