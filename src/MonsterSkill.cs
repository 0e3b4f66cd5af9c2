using UnityEngine;

/// <summary>
/// One skill of a monster: every ATK_DIS seconds, when SkillCtl allows it, the monster attacks for
/// ATK_TIME seconds. The skill lets the monster move sideways while it is open, except during an
/// attack; being hurt makes the next attack come at once.
/// </summary>
public class MonsterSkill : MonoBehaviour
{
	private const float ATK_DIS = 3f;	//攻击间隔
	private const float ATK_TIME = 1f;	//攻击时长

	private SkillCtl m_SkillCtl;
	private int m_SkillId;
	private bool m_Attacking;
	private bool m_IsClose;
	private float m_Time;

	public int SkillId
	{
		get { return m_SkillId; }
	}

	public bool Attacking
	{
		get { return m_Attacking; }
	}

	public void Init(MonsterObject pMonsterObject, SkillCtl pSkillCtl, int pSkillId)
	{
		m_SkillCtl = pSkillCtl;
		m_SkillId = pSkillId;
		m_Time = 0;
		// No lock requested yet: the monster may move sideways.
		m_SkillCtl.LockHorMove(0);
	}

	void Update()
	{
		if (m_IsClose || m_SkillCtl == null)
		{
			return;
		}
		m_Time += Time.deltaTime;
		if (m_Attacking)
		{
			if (m_Time >= ATK_TIME)
			{
				StopAttack();
			}
		}
		else if (m_Time >= ATK_DIS && m_SkillCtl.CanAttack())
		{
			DoAttack();
		}
	}

	private void DoAttack()
	{
		m_Attacking = true;
		m_Time = 0;
		// 攻击时不能横向移动
		m_SkillCtl.LockHorMove(1);
	}

	public void StopAttack()
	{
		if (!m_Attacking)
		{
			return;
		}
		m_Attacking = false;
		m_Time = 0;
		m_SkillCtl.LockHorMove(-1);
	}

	//受伤后立即反击
	public void LessHP(float pLessHP)
	{
		if (!m_IsClose && !m_Attacking && pLessHP > 0)
		{
			m_Time = ATK_DIS;
		}
	}

	public void CloseSkill()
	{
		if (m_IsClose)
		{
			return;
		}
		StopAttack();
		m_IsClose = true;
		m_SkillCtl.LockHorMove(1);
	}
}
