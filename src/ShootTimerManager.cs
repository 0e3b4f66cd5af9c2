using UnityEngine;

/// <summary>
/// 无尽模式射击时间: the seconds of shooting left; hitting a monster cuts it.
/// </summary>
public class ShootTimerManager
{
	private static float m_ShootTime;

	public static float ShootTime
	{
		get { return m_ShootTime; }
		set { m_ShootTime = value; }
	}

	public static void ReduceTime(float pTime)
	{
		m_ShootTime = Mathf.Max(0f, m_ShootTime - pTime);
	}
}
