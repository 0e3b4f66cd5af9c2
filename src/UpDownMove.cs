using UnityEngine;

/// <summary>
/// Once isBegin is set, moves the local y from "from" to "to" over duration seconds; with
/// isChangeCameraDis the local z also moves by fromZ..toZ from where it was. isBegin goes back to
/// false at the end, and setting it again starts a new move.
/// </summary>
public class UpDownMove : MonoBehaviour
{
	public float from;
	public float to;
	public float fromZ;
	public float toZ;
	public bool isChangeCameraDis;
	public float duration;
	public bool isBegin;

	private bool m_IsRunning;
	private float m_Time;
	private float m_StartZ;

	void Update()
	{
		if (!isBegin)
		{
			m_IsRunning = false;
			return;
		}
		if (!m_IsRunning)
		{
			m_IsRunning = true;
			m_Time = 0;
			m_StartZ = transform.localPosition.z;
		}
		m_Time += Time.deltaTime;
		float t = duration > 0 ? Mathf.Clamp01(m_Time / duration) : 1f;

		Vector3 pos = transform.localPosition;
		pos.y = Mathf.Lerp(from, to, t);
		if (isChangeCameraDis)
		{
			pos.z = m_StartZ + Mathf.Lerp(fromZ, toZ, t);
		}
		transform.localPosition = pos;

		if (t >= 1f)
		{
			isBegin = false;
			m_IsRunning = false;
		}
	}
}
