/*
 * Hummer boss listener. Unlike the Camion listener, it enables horizontal movement as soon as
 * entry finishes, using the MonsterMove in Args[1]. Destroying the object unsubscribes every
 * handler.
 */
using UnityEngine;

public class HummerEventListener : BossEventListener 
{

	public override void Start()
	{

	}

	public override void OnReady(object sender , EventArgsData e)
	{
		base.OnReady(sender, e);
	}
	
	public override void OnEnterFinish(object sender , EventArgsData e)
	{
		base.OnEnterFinish(sender, e);

		MonsterMove move = (MonsterMove)e.Args[1]; 
		move.SetCanHorMove(true);
	}

	public override void OnLeave(object sender , EventArgsData e)
	{
		base.OnLeave(sender, e);
	}

	private void OnDestroy()
	{
		ClearEventHandler();
	}
}
