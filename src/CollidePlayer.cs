/*
 * Handles a monster ramming the player, where args[0] is the monster id. During a special section
 * the ram shortens the special time instead of doing damage. Otherwise it costs 20% of MaxHP; for
 * example MaxHP 250 gives damage 50.
 */
using UnityEngine;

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
		
		PlayerObject player = PlayerManager.GetPlayer();
		if (player == null)
		{
			return;
		}
	
		// 玩家车辆无敌处理
		if(SectionMgr.inSpecial)
		{
			SectionMgr.ReduceSpecialTime();
		}
		else
		{
			// A shield or an already-dead player returns here, so the monster is not killed and
			// the tips are not refreshed.
			if (BuffManager.Instnace.isShield) return;
			if (player.HP <= 0) return;
			float damage = player.MaxHP * 0.2f;
			player.HP -= (int)damage;
			UIManager.GetUI<UIGame>().damage = damage;
		}

		HitMonsterHandler hitComponent = monster.gameObject.GetComponent<HitMonsterHandler>();
		// 9999999 damage is large enough to destroy the monster on contact.
		hitComponent.BulletHitMonsterEnter(9999999);

		LowHpTips.GetInstance().Release();
		LowHpTips.GetInstance().Show();		
	}
}
