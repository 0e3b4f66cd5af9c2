/*
 * The constructor reads the Monster row for the template id, copies its HP into both MaxHP and HP,
 * casts its Type, and builds the model. LoadModel loads the prefab at once, names it by monster
 * id, tags it with ObjectData and adds its parts. HitMonster lowers HP, tells the skills and the
 * bar, and calls Die when HP reaches 0. After that, the dead flag makes later hits do nothing.
 * Pause is ignored when the requested state is already set.
 */
using UnityEngine;

/// <summary>
/// One live monster: the model of its Monster row, carrying its identity (ObjectData), moves,
/// hit handler, collision routing (MonsterEvent), HP bar and skills. At 0 HP its skills close and
/// MonsterMgr deletes it DIE_DELETE_TIME seconds later.
/// </summary>
public class MonsterObject
{
	private const float DIE_DELETE_TIME = 1f;	//死亡后删除的时间

	private int m_MonsterId;
	private Monster m_Temple;
	private MonsterSpec m_Spec = new MonsterSpec();
	private GameObject m_Model;
	private MonsterMove m_Move;
	private SkillCtl m_SkillCtl;
	private MonsterHp m_MonsterHp;
	private MonsterHitFx m_MonsterHitFx;
	private bool m_IsPause;
	private bool m_IsDead;

	public MonsterObject(int pMonsterId, int pMonsterTempleId)
	{
		m_MonsterId = pMonsterId;
		m_Temple = CsvTable<Monster>.GetRow(pMonsterTempleId);
		if (m_Temple == null)
		{
			Debug.LogError("Monster not found:" + pMonsterTempleId);
			// With no row, no model is made and gameObject stays null.
			return;
		}
		m_Spec.MaxHP = m_Temple.HP;
		m_Spec.HP = m_Temple.HP;
		m_Spec.Type = (MosterType)m_Temple.Type;
		LoadModel();
	}

	public GameObject gameObject
	{
		get { return m_Model; }
	}

	public int HP
	{
		get { return m_Spec.HP; }
	}

	public int MaxHP
	{
		get { return m_Spec.MaxHP; }
	}

	public Monster GetMonsterTemple()
	{
		return m_Temple;
	}

	private void LoadModel()
	{
		m_Model = AssetManager.LoadRightNow(m_Temple.AssetPath, (int)GroupType.Monster).CreateGameObject();
		if (m_Model == null)
		{
			Debug.LogError("Load monster model failed:" + m_Temple.AssetPath);
			return;
		}
		m_Model.name = "Monster_" + m_MonsterId;
		m_Model.layer = LayerMask.NameToLayer("Monster");

		ObjectData od = m_Model.AddComponent<ObjectData>();
		od.objectId = m_MonsterId;
		od.objectType = ObjectType.Monster;

		m_Move = m_Model.AddComponent<MonsterMove>();
		m_Move.Init(m_Temple.Speed);

		m_MonsterHitFx = new MonsterHitFx();
		m_MonsterHitFx.HitFxPoint = m_Model.transform.FindChild("HitPoint");
		m_Model.AddComponent<HitMonsterHandler>().Init(this, m_MonsterHitFx);
		m_Model.AddComponent<MonsterEvent>();

		// 血条挂在HpPoint上
		Transform hpPoint = m_Model.transform.FindChild("HpPoint");
		// Without an HpPoint child, the bar goes on the model root.
		m_MonsterHp = (hpPoint != null ? hpPoint.gameObject : m_Model).AddComponent<MonsterHp>();
		m_MonsterHp.monsterObject = this;

		// The skills lock and unlock sideways moves, so the move comes first.
		m_SkillCtl = m_Model.AddComponent<SkillCtl>();
		m_SkillCtl.Init(this);

		// MonsterAI's attack loop runs for the monster's life.
		MonsterAI ai = m_Model.AddComponent<MonsterAI>();
		ai.SetMonsterAI(this);
		ai.StartCoroutine("TryAttack");
	}

	public float GetMoveSpeed()
	{
		return m_Move != null ? m_Move.Speed : 0f;
	}

	public void HitMonster(int pDamage)
	{
		if (m_IsDead || m_Model == null)
		{
			return;
		}
		// Example: HP 30 hit for 50 becomes 0 rather than -20, and Die runs.
		m_Spec.HP = Mathf.Max(0, m_Spec.HP - pDamage);
		// The skills get the full damage given, even when it exceeds the HP that was left.
		m_SkillCtl.LessHP(pDamage);
		m_MonsterHp.ShowHpProgessBar();
		if (m_Spec.HP <= 0)
		{
			Die();
		}
	}

	private void Die()
	{
		m_IsDead = true;
		m_SkillCtl.CloseAllSkill();
		m_Move.Pause(true);
		if (m_Temple.KillFx != 0)
		{
			m_MonsterHitFx.PlayKillFx(m_Temple.KillFx, m_Model.transform);
		}
		// The monster id goes along as the timer callback's argument.
		TimeManager.AddTimeBack(MonsterMgr.Instance.TryDeletNpcAfterTime, 0f, DIE_DELETE_TIME, 1, m_MonsterId);
	}

	public void Pause(bool pIsPause)
	{
		// Because a repeated state returns here, each pause adds exactly one stop to SkillCtl and
		// each unpause removes one.
		if (m_IsPause == pIsPause || m_Model == null)
		{
			return;
		}
		m_IsPause = pIsPause;
		// A dead monster's move stays paused from Die, even on unpause.
		if (!m_IsDead)
		{
			m_Move.Pause(pIsPause);
		}
		// 暂停期间不能攻击
		m_SkillCtl.AddStopTime(pIsPause ? 1 : -1);
	}

	public void SetLockHorMove(bool pIsLock)
	{
		if (m_Move != null)
		{
			m_Move.SetCanHorMove(!pIsLock);
		}
	}

	public void Release()
	{
		// Unity's null check skips a skill control or model that is already destroyed.
		if (m_SkillCtl)
		{
			m_SkillCtl.CloseAllSkill();
		}
		if (m_Model)
		{
			GameObject.Destroy(m_Model);
		}
		m_Model = null;
	}
}
