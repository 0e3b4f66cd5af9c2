using UnityEngine;

/// <summary>
/// Handles the player ramming a monster. args[0] is the monster id.
/// </summary>
public class CollidePlayer : ICollide
{
	public void Collide(params object[] args)
	{
		int monsterId = (int)args[0];

		MonsterObject monster = MonsterMgr.Instance.GetMonster(monsterId);
		if (monster == null)
		{
			return;
		}
		
		PlayerObject m_CurPlayer = PlayerManager.GetPlayer();
		if (m_CurPlayer == null)
		{
			return;
		}
	
		// 玩家车辆无敌处理
		if(SectionMgr.inSpecial)
		{
			// While the special mode is active, the ram uses up special time instead of HP.
			SectionMgr.ReduceSpecialTime();
		}
		else
		{
			if (BuffManager.Instnace.isShield) return;
			if (m_CurPlayer.HP <= 0) return;
			// Each ram costs 20% of max HP, e.g. MaxHP 500 loses 100.
			float precentage = m_CurPlayer.MaxHP * 0.2f;
			m_CurPlayer.HP -= (int)precentage;
			UIManager.GetUI<UIGame>().damage = precentage;
		}

		HitMonsterHandler hitComponent = monster.gameObject.GetComponent<HitMonsterHandler>();
		// The huge damage value makes a ram always kill the monster.
		hitComponent.BulletHitMonsterEnter(9999999);

		LowHpTips.GetInstance().Release();
		LowHpTips.GetInstance().Show();		
	}
}
