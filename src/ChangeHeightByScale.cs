using UnityEngine;

/// <summary>
/// While isRunning, keeps the world height at baseHeight times how much the parents' scale has
/// grown since the component was added (a scale going from 1 to 1.5 lifts a base of 2 to 3).
/// </summary>
public class ChangeHeightByScale : MonoBehaviour
{
	public float baseHeight;
	public bool isRunning;

	private float m_BaseScale = 1f;

	void Awake()
	{
		m_BaseScale = GetParentScale();
	}

	void Update()
	{
		if (!isRunning || m_BaseScale == 0)
		{
			return;
		}
		Vector3 pos = transform.position;
		pos.y = baseHeight * GetParentScale() / m_BaseScale;
		transform.position = pos;
	}

	private float GetParentScale()
	{
		float scale = 1f;
		for (Transform t = transform.parent; t != null; t = t.parent)
		{
			scale *= t.localScale.y;
		}
		return scale;
	}
}
