using UnityEngine;

/// <summary>
/// The instant action of a Data buff, chosen by the Action column of its Buff row:
/// 1 回血 (the player gains Value HP, up to MaxHP), 2 复活 (the pack gains Value revives).
/// </summary>
public class EventAction
{
	private const int ACTION_HP = 1;
	private const int ACTION_REVIVE = 2;

	private Buff m_Buff;
	private System.Action m_Action;

	public EventAction(int pBuffId)
	{
		m_Buff = CsvTable<Buff>.GetRow(pBuffId);
	}

	public void SetAction()
	{
		m_Action = null;
		if (m_Buff == null)
		{
			return;
		}
		switch (m_Buff.Action)
		{
		case ACTION_HP:
			m_Action = AddHP;
			break;
		case ACTION_REVIVE:
			m_Action = AddRevive;
			break;
		default:
			Debug.Log("Not Found this buff action:" + m_Buff.Action);
			break;
		}
	}

	public void Excute()
	{
		if (m_Action != null)
		{
			m_Action();
		}
	}

	private void AddHP()
	{
		PlayerObject player = PlayerManager.GetPlayer();
		if (player == null)
		{
			return;
		}
		player.HP = Mathf.Min(player.MaxHP, player.HP + (int)m_Buff.Value);
	}

	private void AddRevive()
	{
		Save.GetPackData().ReviveCount += (int)m_Buff.Value;
	}
}
