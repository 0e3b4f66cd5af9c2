using UnityEngine;

/// <summary>
/// Moves a monster forward at its speed and, while it may, from side to side within HOR_RANGE of
/// where it started; a pause holds both.
/// </summary>
public class MonsterMove : MonoBehaviour
{
	private const float HOR_RANGE = 2f;	//横向移动范围
	private const float HOR_SPEED = 2f;	//横向移动速度

	private float m_Speed;
	private bool m_CanHorMove;
	private bool m_IsPause;
	private float m_StartX;
	private float m_HorDir = 1f;

	public float Speed
	{
		get { return m_Speed; }
	}

	public bool CanHorMove
	{
		get { return m_CanHorMove; }
	}

	public void Init(float pSpeed)
	{
		m_Speed = pSpeed;
		m_StartX = transform.localPosition.x;
	}

	public void SetCanHorMove(bool pCanHorMove)
	{
		m_CanHorMove = pCanHorMove;
	}

	public void Pause(bool pIsPause)
	{
		m_IsPause = pIsPause;
	}

	void Update()
	{
		if (m_IsPause)
		{
			return;
		}
		Vector3 pos = transform.localPosition;
		pos.z += m_Speed * Time.deltaTime;
		if (m_CanHorMove)
		{
			pos.x += m_HorDir * HOR_SPEED * Time.deltaTime;
			// 到达边界后掉头
			if (Mathf.Abs(pos.x - m_StartX) >= HOR_RANGE)
			{
				pos.x = m_StartX + Mathf.Clamp(pos.x - m_StartX, -HOR_RANGE, HOR_RANGE);
				m_HorDir = -m_HorDir;
			}
		}
		transform.localPosition = pos;
	}
}
