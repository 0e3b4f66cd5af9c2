/*
 * Handles a skill projectile hitting a monster, with args[0] as the monster id and args[1] as the
 * Collision. Hits without AmmunitionInfo or on unregistered monsters are ignored; otherwise the
 * skill data is passed to the monster's HitMonsterHandler.
 */
using UnityEngine;

public class CollideSkill : ICollide 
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
		
		MonsterObject monsterObj = MonsterMgr.Instance.GetMonster(monsterId);
		if(monsterObj == null)
		{
			return;
		}



		HitMonsterHandler hitComponent = monsterObj.gameObject.GetComponent<HitMonsterHandler>();
		hitComponent.TransformSkillEnter(info.ammunitionData);
	}
}
