using UnityEngine;

/// <summary>
/// Plays the steps of a CgAnimInfo one after another on its Animator: a step starts when the
/// previous step's clip has played animTime percent; the end handler runs when the last clip ends.
/// </summary>
public class CgAnim
{
	private CgAnimInfo m_AnimInfo;
	private TimerEndHandle m_EndHandle;
	private Animator m_Animator;

	public CgAnim(CgAnimInfo pAnimInfo, TimerEndHandle pEndHandle)
	{
		m_AnimInfo = pAnimInfo;
		m_EndHandle = pEndHandle;
	}

	public void Play()
	{
		if (m_AnimInfo == null || m_AnimInfo.aniDatas == null || m_AnimInfo.aniDatas.Length == 0)
		{
			return;
		}
		if (m_AnimInfo.animObj)
		{
			m_Animator = m_AnimInfo.animObj.GetComponent<Animator>();
		}
		PlayStep(0);
	}

	private void PlayStep(int pIndex)
	{
		AniData data = m_AnimInfo.aniDatas[pIndex];
		string animName = data.cgAnimType.ToString();
		if (m_Animator)
		{
			m_Animator.speed = data.Speed;
			m_Animator.SetTrigger(animName);
		}

		if (m_AnimInfo.eventHandles != null && pIndex < m_AnimInfo.eventHandles.Length && m_AnimInfo.eventHandles[pIndex] != null)
		{
			m_AnimInfo.eventHandles[pIndex]();
		}

		int next = pIndex + 1;
		if (next < m_AnimInfo.aniDatas.Length)
		{
			// 下一段在当前动画播放到animTime%时开始
			StartTimer(animName, m_AnimInfo.aniDatas[next].animTime / 100f, NextStep, next);
		}
		else if (m_EndHandle != null)
		{
			StartTimer(animName, 1f, m_EndHandle);
		}
	}

	private void NextStep(params object[] pArgs)
	{
		PlayStep((int)pArgs[0]);
	}

	private void StartTimer(string pAnimName, float pTime, TimerEndHandle pHandle, params object[] pArgs)
	{
		GameObject timer = AnimTimerMgr.CreateTimer();
		timer.GetComponent<AnimTimer>().StartTimer(m_Animator, pAnimName, pTime, pHandle, pArgs);
	}
}
