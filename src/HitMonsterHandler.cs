using UnityEngine;

/// <summary>
/// On a monster's model: turns bullet, ram and skill hits into damage on the monster, with the
/// hit effect at the bullet's contact point.
/// </summary>
public class HitMonsterHandler : MonoBehaviour
{
	private MonsterObject m_MonsterObject;
	private MonsterHitFx m_MonsterHitFx;

	public void Init(MonsterObject pMonsterObject, MonsterHitFx pMonsterHitFx)
	{
		m_MonsterObject = pMonsterObject;
		m_MonsterHitFx = pMonsterHitFx;
	}

	//子弹击中
	public void BulletHitMonsterEnter(int pDamage, Vector3 pPoint)
	{
		if (m_MonsterHitFx != null)
		{
			m_MonsterHitFx.PlayHitFx(m_MonsterObject.GetMonsterTemple().HitFx, pPoint);
		}
		BulletHitMonsterEnter(pDamage);
	}

	public void BulletHitMonsterEnter(int pDamage)
	{
		if (m_MonsterObject != null)
		{
			m_MonsterObject.HitMonster(pDamage);
		}
	}

	//变身技能击中
	public void TransformSkillEnter(int pDamage)
	{
		BulletHitMonsterEnter(pDamage);
	}
}
