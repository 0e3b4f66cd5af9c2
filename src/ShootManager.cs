using System.Collections.Generic;

/// <summary>
/// 射击管理: whether the player's weapon is shooting (it keeps aiming while stopped), and the
/// shots of the extra weapons a buff gives.
/// </summary>
public class ShootManager
{
	public static readonly ShootManager Instance = new ShootManager();

	private bool m_IsPlayerShoot = true;
	private int m_CurWeaponId;
	private Dictionary<int, int> m_WeaponShotDict = new Dictionary<int, int>();

	public bool IsPlayerShoot
	{
		get { return m_IsPlayerShoot; }
	}

	public int CurWeaponId
	{
		get { return m_CurWeaponId; }
	}

	//停止玩家射击 继续瞄准
	public void StopPlayerShoot(int pWeaponId)
	{
		m_CurWeaponId = pWeaponId;
		m_IsPlayerShoot = false;
	}

	//继续玩家射击
	public void ContinuePlayerShoot(int pWeaponId)
	{
		m_CurWeaponId = pWeaponId;
		m_IsPlayerShoot = true;
	}

	/// <summary>
	/// Gives pCount shots of the weapon; they add to the shots it still has.
	/// </summary>
	public void UseWeapon(int pWeaponId, int pCount)
	{
		int count;
		m_WeaponShotDict.TryGetValue(pWeaponId, out count);
		m_WeaponShotDict[pWeaponId] = count + pCount;
	}

	public int GetWeaponShot(int pWeaponId)
	{
		int count;
		m_WeaponShotDict.TryGetValue(pWeaponId, out count);
		return count;
	}
}
