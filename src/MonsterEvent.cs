/*
 * Collision dispatcher for one monster. Init resolves the monster id from the parent ObjectData
 * and builds one handler per hit type. Hits from non-monster layers are routed by collider tag:
 * Bullet, Skill or Player. Hits from another monster compare the move speeds of the two monsters,
 * and the slower one, if it is the other monster, is destroyed.
 */
using UnityEngine;

public class MonsterEvent : MonoBehaviour 
{


	private int monsterId;
	private MonsterObject m_CurMonster;
	private int m_DefaultLayer;
	private int m_MonsterLayer;
	private bool m_HasInit;

	private CollideBullet m_CollideBullet;
	private CollideSkill m_CollideSkill;
	private CollidePlayer m_CollidePlayer;
	public MonsterEvent()
	{
	}

	// Use this for initialization
	void Start () 
	{
		// Layer indices, as GameObject.layer holds them.
		m_DefaultLayer = LayerMask.NameToLayer("Default");
		m_MonsterLayer = LayerMask.NameToLayer("Monster");
		Init();
	}

	// Init
	void Init()
	{
		// Init runs from both Start and OnCollisionEnter, so the guard keeps handlers and the id
		// from being rebuilt.
		if(m_HasInit)
		{
			return;
		}
		m_HasInit = true;

		m_CollideBullet = new CollideBullet();
		m_CollideSkill = new CollideSkill();
		m_CollidePlayer = new CollidePlayer();

		ObjectData od = GetComponentInParent<ObjectData>();
		if(od)
		{
			monsterId = od.objectId;
			m_CurMonster = MonsterMgr.Instance.GetMonster(monsterId);
		}
	}

	private void OnCollisionEnter(Collision pCollision)
	{
		Init();
		
		// Both sides are layer indices, so a monster's layer matches.
		if(pCollision.gameObject.layer != m_MonsterLayer) //碰撞对象不是怪物
		{

			// Only a bullet hit also plays the hit reaction on the parent NPCAnim.
			if(pCollision.collider.CompareTag("Bullet"))
			{
				//受子弹攻击
				m_CollideBullet.Collide(monsterId, pCollision);
				NPCAnim monAnim = gameObject.GetComponentInParent<NPCAnim>();
				if(monAnim)
					monAnim.PlayHitInWar();
				
			}
			else if(pCollision.collider.CompareTag("Skill"))
			{
				//受技能攻击
				m_CollideSkill.Collide(monsterId,pCollision);
			}
			else if(pCollision.collider.CompareTag("Player"))
			{
				//与玩家碰撞
				m_CollidePlayer.Collide(monsterId);
			}
		}
		
		//与其他怪物碰撞
		if(LayerMask.LayerToName(pCollision.gameObject.layer) == "Monster")
		{
			// The layer name is compared here, which matches the same layers as the index check
			// above.
			ObjectData od = pCollision.gameObject.GetComponentInParent<ObjectData>();
			if(od == null) //排除碰撞未知对象的情况
			{
				return;
			}

			MonsterObject colMonster = MonsterMgr.Instance.GetMonster(od.objectId);
			//碰撞主体为速度慢的,自杀
			if(colMonster != null && colMonster.GetMoveSpeed() < m_CurMonster.GetMoveSpeed())
			{
				colMonster.HitMonster(100000);
			}
		}
	}
}
