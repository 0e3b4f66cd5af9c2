using UnityEngine;
using System;

/// <summary>
/// Loads a weapon model (a Model table id) onto a car. Fly uses it for the wing only: JustLoadWing
/// puts the wing on the car, ReleaseWeapon lets it fly off behind and calls back when it is gone.
/// </summary>
public class LoadWeaponModelInUI
{
	private GameObject m_Car;
	private GameObject m_Wing;
	private Action m_ReleaseEnd;

	public void JustLoadWing(GameObject pCar, int pWingId)
	{
		Clear();
		m_Car = pCar;
		Model row = CsvTable<Model>.GetRow(pWingId);
		if (row == null)
		{
			Debug.LogError("Wing model not found:" + pWingId);
			return;
		}
		AssetManager.LoadAsync(this, row.AssetPath, FinishLoadWing, AssetGroup.SceneElement);
	}

	private void FinishLoadWing(AssetResOut pAssetResout, params object[] pArgs)
	{
		// The car may be gone, or the wing cleared, before the load is done.
		if (!m_Car || m_Wing)
		{
			return;
		}
		m_Wing = pAssetResout.CreateGameObject();
		if (!m_Wing)
		{
			return;
		}
		m_Wing.transform.parent = m_Car.transform;
		m_Wing.transform.localPosition = Vector3.zero;
		m_Wing.transform.localRotation = Quaternion.Euler(Vector3.zero);
		m_Wing.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// After pDelay seconds the wing leaves the car and flies pDis back and pHeight up over pTime
	/// seconds; then pEnd is called.
	/// </summary>
	public void ReleaseWeapon(float pTime, float pDis, float pHeight, float pDelay, Action pEnd)
	{
		m_ReleaseEnd = pEnd;
		TimeManager.RemoveTimeBack(DoRelease);
		TimeManager.RemoveTimeBack(ReleaseEnd);
		TimeManager.AddTimeBack(DoRelease, 0f, pDelay, 1, pTime, pDis, pHeight);
		TimeManager.AddTimeBack(ReleaseEnd, 0f, pDelay + pTime, 1);
	}

	private void DoRelease(params object[] pArgs)
	{
		if (!m_Wing)
		{
			return;
		}
		m_Wing.transform.parent = null;
		UpDownMove move = m_Wing.AddComponent<UpDownMove>();
		move.from = m_Wing.transform.localPosition.y;
		move.to = move.from + (float)pArgs[2];
		move.fromZ = 0;
		move.toZ = -(float)pArgs[1];
		move.isChangeCameraDis = true;
		move.duration = (float)pArgs[0];
		move.isBegin = true;
	}

	private void ReleaseEnd(params object[] pArgs)
	{
		if (m_ReleaseEnd != null)
		{
			Action end = m_ReleaseEnd;
			m_ReleaseEnd = null;
			end();
		}
	}

	//翅膀飞走后销毁
	public void ClearWingEnd()
	{
		Clear();
	}

	public void Clear()
	{
		TimeManager.RemoveTimeBack(DoRelease);
		TimeManager.RemoveTimeBack(ReleaseEnd);
		m_ReleaseEnd = null;
		m_Car = null;
		if (m_Wing)
		{
			GameObject.Destroy(m_Wing);
		}
		m_Wing = null;
	}
}
