using UnityEngine;

/// <summary>
/// 隐身: the renderers of the player's model are turned off while it lasts.
/// </summary>
public class Invisible : BuffEffect
{
	private GameObject m_Model;

	public override void OnStart()
	{
		PlayerObject player = PlayerManager.GetPlayer();
		if (player == null)
		{
			return;
		}
		m_Model = player.MeshModel;
		SetVisible(false);
	}

	public override void OnEnd()
	{
		// The model may be gone once the level has ended.
		SetVisible(true);
	}

	private void SetVisible(bool pVisible)
	{
		if (!m_Model)
		{
			return;
		}
		foreach (Renderer r in m_Model.GetComponentsInChildren<Renderer>(true))
		{
			r.enabled = pVisible;
		}
	}
}
