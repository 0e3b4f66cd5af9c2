/*
 * Wall obstacle that removes monsters touching it. A collision counts only if a parent has
 * ObjectData, the collider itself has no AmmunitionInfo, and the object type is Monster.
 */
using UnityEngine;

public class MonsterDestoryWall : MonoBehaviour 
{

	public MonsterDestoryWall()
	{
	}

	private void OnCollisionEnter(Collision pCollision)
	{
		ObjectData od = pCollision.gameObject.GetComponentInParent<ObjectData>();
		if(od == null)
		{
			return;
		}
		
		AmmunitionInfo info = pCollision.gameObject.GetComponent<AmmunitionInfo>();
		// Ammunition also carries ObjectData, so this check keeps projectiles from being treated
		// as monsters.
		if(info != null)
		{
			return;
		}
		
		if(od.objectType != ObjectType.Monster)
		{
			return;
		}
		
		//碰到障碍物消灭NPC
		int monsterID = od.objectId;
		MonsterMgr.Instance.DeleteMonster(monsterID);		
	}
}
