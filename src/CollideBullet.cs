/*
 * Handles a bullet hitting a monster. args[0] is the monster id and args[1] is the Collision. The
 * method returns early if the collider has no AmmunitionInfo or the monster is no longer
 * registered. AOE ammunition also shakes the main camera. The hit is applied at the first contact
 * point, then the bullet is recycled or the missile killed.
 */
using UnityEngine;

public class CollideBullet : ICollide
{
	public void Collide(params object[] args)
	{
		int monsterId = (int)args[0];
		Collision col = (Collision)args[1];
		
		AmmunitionInfo info = col.gameObject.GetComponent<AmmunitionInfo>();
		if(info == null)
		{
			return;
		}
		
		MonsterObject monster = MonsterMgr.Instance.GetMonster(monsterId);
		if(monster == null)
		{
			return;
		}

		AOEBehavior aoe = col.gameObject.GetComponent<AOEBehavior>();
		if(aoe)
		{
			CameraEffectMgr.Instance.ShowCameraShake(Camera.main.GetComponent<Camera>().gameObject, 0.24f, 0.01f);			
		}
		
		HitMonsterHandler hitComponent = monster.gameObject.GetComponent<HitMonsterHandler>();
		// contacts[0] is the first contact point, the only one used for the hit position.
		ContactPoint contact = col.contacts[0];
		
		hitComponent.BulletHitMonsterEnter(info.ammunitionData, contact.point);

		BulletMove move = col.collider.GetComponent<BulletMove>();
		if(move)
		{
			move.RecyleObj();
		}

		PlayerMissileMove pmove = col.collider.GetComponent<PlayerMissileMove>();
		if(pmove)
		{
			pmove.OnKill();
		}
	}
}
