/*
 * Casts a 30-unit ray from the player's car body, raised to height 0.5, along its right axis
 * against the Roadsize layer; no player or no hit returns 0.
 */
using UnityEngine;

public class PlayerDispose
{
	private static RaycastHit m_RayHit;
	private static Transform m_LockT;
	private static Vector3 m_RayPosition;
	private static PlayerObject m_LockPlayer;
	private static float m_HorLen = 0f;
	private static int m_RoadsizeLayer = 1 << LayerMask.NameToLayer("Roadsize");
	public static float GetPlayerHorLen()
	{
		m_LockPlayer = PlayerManager.GetPlayer();
		if(m_LockPlayer == null)
		{
			return 0f;
		}

		m_LockT = m_LockPlayer.CarBody.transform;
		m_RayPosition = m_LockT.position;
		m_RayPosition.y = 0.5f; 
		if(Physics.Raycast(m_RayPosition, m_LockT.right, out m_RayHit, 30f, m_RoadsizeLayer))
		{
			m_HorLen = m_RayHit.distance;
			// Hits beyond 20 give 0, otherwise 9 minus the distance, so 4 gives 5 and 12 gives -3.
			if(m_HorLen > 20)
			{
				m_HorLen = 0f;
			}
			else if(m_HorLen <= 20)
			{
				m_HorLen = 9f - m_HorLen;
			}
			return m_HorLen;
		}
		return 0f;
	}
}
