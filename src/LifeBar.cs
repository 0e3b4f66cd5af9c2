using UnityEngine;

/// <summary>
/// Boss life bar: the total HP is split over barCount bars, and the progress bar in its children
/// shows what is left of the current bar.
/// </summary>
public class LifeBar : MonoBehaviour
{
	private UIProgressBar m_ProgressBar;
	private int m_TotalHP;
	private int m_CurHP;
	private int m_BarCount = 1;

	public int CurHP
	{
		get { return m_CurHP; }
	}

	public void Begin(int pTotalHP, int pBarCount)
	{
		m_TotalHP = pTotalHP;
		m_CurHP = pTotalHP;
		m_BarCount = Mathf.Max(1, pBarCount);
		// The bar may still be hidden here, so inactive children count too.
		m_ProgressBar = GetComponentInChildren<UIProgressBar>(true);
	}

	public void TakeDamage(int pDamage)
	{
		m_CurHP = Mathf.Max(0, m_CurHP - pDamage);
		if (m_ProgressBar == null || m_TotalHP <= 0)
		{
			return;
		}
		// 每条血的量, e.g. 300 over 3 bars with 250 left shows the top bar at 0.5
		float barHP = m_TotalHP / (float)m_BarCount;
		float left = m_CurHP % barHP;
		if (left == 0 && m_CurHP > 0)
		{
			left = barHP;
		}
		m_ProgressBar.value = left / barHP;
	}
}
