using System.Collections.Generic;

/// <summary>
/// Keeps the running buffs and the BuffInfo totalled from them, and the flags the special effects
/// set while they last.
/// </summary>
public class BuffManager
{
	public static readonly BuffManager Instnace = new BuffManager();

	private List<BuffBase> m_BuffList = new List<BuffBase>();
	private BuffInfo m_BuffInfo = new BuffInfo();

	public bool isMagnet;		//磁铁
	public bool isPhantom;		//幻影
	public bool isShield;		//玩家护盾
	public BuffBase RaceShield;	//玩家护盾buff,被击中时销毁特效
	public bool isNpcShield;	//NPC护盾
	public UseShield NpcShield;

	public BuffInfo GetBuffInfo()
	{
		return m_BuffInfo;
	}

	public void AddBuff(int pBuffId, BuffBase pBuff)
	{
		m_BuffList.Add(pBuff);
	}

	public void RemoveBuff(int pBuffId, BuffBase pBuff)
	{
		m_BuffList.Remove(pBuff);
		if (RaceShield == pBuff)
		{
			RaceShield = null;
		}
	}

	/// <summary>
	/// 重新计算: the live BuffInfo becomes the sum of the table rows of the running buffs.
	/// </summary>
	public void UpradeBuffInfo()
	{
		BuffInfo info = new BuffInfo();
		foreach (BuffBase buff in m_BuffList)
		{
			Buff row = CsvTable<Buff>.GetRow(buff.Id);
			if (row == null)
			{
				continue;
			}
			info.MoveSpeed += row.MoveSpeed;
			info.MaxSpeed += row.MaxSpeed;
			info.Accelerate += row.Accelerate;
			info.TurnSpeed += row.TurnSpeed;
			info.PerMoveSpeed += row.PerMoveSpeed;
			info.PerMaxSpeed += row.PerMaxSpeed;
			info.PerAccelerate += row.PerAccelerate;
			info.PerTurnSpeed += row.PerTurnSpeed;
			info.Impact += row.Impact;
			info.PerImpact += row.PerImpact;
		}
		m_BuffInfo = info;
	}

	/// <summary>
	/// Forgets every buff and flag, as at the start of a level.
	/// </summary>
	public void Clear()
	{
		m_BuffList.Clear();
		m_BuffInfo = new BuffInfo();
		isMagnet = false;
		isPhantom = false;
		isShield = false;
		RaceShield = null;
		isNpcShield = false;
		NpcShield = null;
	}

	/// <summary>
	/// 是否处于冲刺变身
	/// </summary>
	public bool IsSprint()
	{
		return Sprint.isTransform;
	}
}
