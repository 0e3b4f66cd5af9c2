using UnityEngine;

/// <summary>
/// On the player's car: a monster's bullet takes its damage off the player's HP unless the shield
/// is up, and the bullet is put away.
/// </summary>
public class AmmunitionEvent : MonoBehaviour
{
	public void DoAmmunitionEvent(Collision pCollision)
	{
		AmmunitionInfo info = pCollision.gameObject.GetComponent<AmmunitionInfo>();
		PlayerObject player = PlayerManager.GetPlayer();
		if (info != null && player != null && !BuffManager.Instnace.isShield && player.HP > 0)
		{
			player.HP = Mathf.Max(0, player.HP - info.ammunitionData);
		}

		BulletMove move = pCollision.gameObject.GetComponent<BulletMove>();
		if (move)
		{
			move.RecyleObj();
		}
	}
}
