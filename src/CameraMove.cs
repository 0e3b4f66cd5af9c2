/*
 * Buff effect that starts camera follow movement and stops it at end.
 */
using UnityEngine;

public class CameraMove : BuffEffect
{
    public override void OnStart()
    {
        CamerFollow.StartMove();
    }

    public override void OnEnd()
    {
        CamerFollow.StopMove();
    }

}
