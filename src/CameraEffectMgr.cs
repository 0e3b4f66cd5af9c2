using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 屏幕效果管理: which camera effects are showing, and the camera shake. Warning and ScreenBroken
/// show for a while and go by themselves; SpeedLine stays until hidden.
/// </summary>
public class CameraEffectMgr
{
	public static readonly CameraEffectMgr Instance = new CameraEffectMgr();

	private const float SHOW_TIME = 2f;

	private List<CameraEffect> m_ShowList = new List<CameraEffect>();

	private GameObject m_ShakeObj;
	private Vector3 m_ShakeOffset;
	private float m_ShakeTime;
	private float m_ShakeAmount;

	public bool IsShow(CameraEffect pEffect)
	{
		return m_ShowList.Contains(pEffect);
	}

	public void Show(CameraEffect pEffect)
	{
		if (!m_ShowList.Contains(pEffect))
		{
			m_ShowList.Add(pEffect);
		}
		if (pEffect != CameraEffect.SpeedLine)
		{
			TimeManager.AddTimeBack(HideAfterTime, 0f, SHOW_TIME, 1, pEffect);
		}
	}

	public void Hide(CameraEffect pEffect)
	{
		m_ShowList.Remove(pEffect);
	}

	private void HideAfterTime(params object[] pArgs)
	{
		Hide((CameraEffect)pArgs[0]);
	}

	/// <summary>
	/// 结算时清除所有效果
	/// </summary>
	public void Clear()
	{
		m_ShowList.Clear();
		TimeManager.RemoveTimeBack(HideAfterTime);
		StopShake();
	}

	/// <summary>
	/// Shakes the object's local position by up to pAmount for pTime seconds, then puts it back;
	/// a new shake replaces the running one. The offset moves with the object, so a camera that
	/// CamerFollow places each frame stays shaken (see GetShake).
	/// </summary>
	public void ShowCameraShake(GameObject pCamera, float pTime, float pAmount)
	{
		StopShake();
		if (!pCamera)
		{
			return;
		}
		m_ShakeObj = pCamera;
		m_ShakeTime = pTime;
		m_ShakeAmount = pAmount;
		TimeManager.AddTimeBack(DoShake, 0f, 0f, 0);
	}

	private void DoShake(params object[] pArgs)
	{
		m_ShakeTime -= Time.deltaTime;
		if (m_ShakeTime <= 0 || !m_ShakeObj)
		{
			StopShake();
			return;
		}
		Vector3 tOffset = new Vector3(Random.Range(-m_ShakeAmount, m_ShakeAmount), Random.Range(-m_ShakeAmount, m_ShakeAmount), 0f);
		m_ShakeObj.transform.localPosition += tOffset - m_ShakeOffset;
		m_ShakeOffset = tOffset;
	}

	/// <summary>
	/// 物体当前的震动偏移, 不在震动时为0
	/// </summary>
	public Vector3 GetShake(GameObject pObj)
	{
		return pObj == m_ShakeObj ? m_ShakeOffset : Vector3.zero;
	}

	private void StopShake()
	{
		TimeManager.RemoveTimeBack(DoShake);
		if (m_ShakeObj)
		{
			m_ShakeObj.transform.localPosition -= m_ShakeOffset;
		}
		m_ShakeObj = null;
		m_ShakeOffset = Vector3.zero;
	}
}
