/*
 * Camion boss listener. On entry finish it expects Args[0] to be the boss GameObject with a
 * BossAnimator and Args[1] to be its MonsterMove. It plays the door animation, and after 1.5
 * seconds it lets the boss move sideways. Destroying the object unsubscribes every handler.
 */
using UnityEngine;


public class CamionEventListener : BossEventListener
{
	private MonsterMove m_Move;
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

		GameObject boss = (GameObject)e.Args[0];
		m_Move = (MonsterMove)e.Args[1]; 
		BossAnimator anim = boss.GetComponent<BossAnimator>();
		anim.PlayBaseAnimation(null,null);
		// The callback removes itself when it runs, so horizontal movement is turned on once.
		TimeManager.AddTimeBack(AnimCallBack, 0, 1.5f, 1, null);
	}


	public override void OnHurt(object sender , EventArgsData e)
	{
		base.OnHurt(sender, e);
	}


	public override void OnDie(object sender , EventArgsData e)
	{
		base.OnDie(sender, e);
	}

	public override void OnLeave(object sender , EventArgsData e)
	{
		base.OnLeave(sender, e);
	}

	private void AnimCallBack(object[] args)
	{
		m_Move.SetCanHorMove(true);
		TimeManager.RemoveTimeBack(AnimCallBack);
	}

	private void OnDestroy()
	{
		ClearEventHandler();
	}

}
