/*
 * Tracks drift distance from the player's track position across calls to CheckDrift, and shows or
 * hides the drift display through ShowDriftStatus when a drift starts or stops. DriftDistanceNow
 * is -1 outside a drift and counts only the current drift, while m_CurLen keeps adding across
 * drifts until ReStart.
 */
using UnityEngine;

public class PlayerDrift
{
	public static int DriftDistanceNow { get; private set;}

	private static int m_LastPoint = 0;
	private static int m_CurLen = 0;

	private static bool m_InAddRoadLen = false;
	private static int m_DriftStep = 0;
	public static void CheckDrift()
	{
		if(PlayerManager.GetPlayer() == null)
		{
			return;
		}
		if(!PlayerManager.GetPlayer().InDrift())
		{
			m_InAddRoadLen = false;
			if(DriftDistanceNow >= 0)
			{
				DriftDistanceNow = -1;
				EventManager.TriggerEvent(EventKey.ShowDriftStatus, false, new object[]{false});
			}
			return;
		}
		else
		{//在漂移中
			if(DriftDistanceNow < 0)
			{
				DriftDistanceNow = 0;
				EventManager.TriggerEvent(EventKey.ShowDriftStatus, false, new object[]{true});
			}

			int point = (int)PlayerManager.GetPlayer().Position();
			// The first drifting call only records a baseline, so no distance is added for it.
			if(!m_InAddRoadLen)
			{
				m_LastPoint = point;
				m_InAddRoadLen = true;
			}
			else
			{
				//计算漂移距离
				m_DriftStep = point - m_LastPoint;
				// On a straight road the step is scaled by Config.StraightDriftBL and truncated; a
				// move from 100 to 130 with 0.5 adds 15.
				if(!PlayerManager.GetPlayer().InTurnRoad)
				{
					//直道
					m_DriftStep = (int)(m_DriftStep * Config.StraightDriftBL);
				}
				m_CurLen += m_DriftStep;
				DriftDistanceNow += m_DriftStep;
				m_LastPoint = point;

				GKManager.Instance.ResetCurCount(m_CurLen);
				GKInfo.AddDrift(m_DriftStep);
			}
		}
	}

	public static void SendDrift()
	{
		ReStart();
	}

	public static float GetCurLen()
	{
		return m_CurLen;
	}

	public static void ReStart()
	{
		m_CurLen = 0;
		DriftDistanceNow = -1;
		m_InAddRoadLen = false;
	}

	public static void SetShowDrift(bool isShow)
	{
		EventManager.TriggerEvent(EventKey.ShowDriftStatus, false, new object[]{isShow});
	}
}
