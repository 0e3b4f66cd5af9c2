using System.Collections.Generic;

/// <summary>
/// 怪物波次: the monsters of the current wave; the wave is over when each has been deleted.
/// </summary>
public class WaveMgr : ManagerBase
{
	public static readonly WaveMgr Instance = new WaveMgr();

	private List<int> m_WaveMonsterList = new List<int>();
	private bool m_IsPause;

	public override void Init()
	{
		base.Init();
		m_WaveMonsterList.Clear();
		m_IsPause = false;
	}

	/// <summary>
	/// Creates one monster of each template id as the new wave.
	/// </summary>
	public void CreateWave(params int[] pMonsterTempleIds)
	{
		foreach (int templeId in pMonsterTempleIds)
		{
			MonsterObject monster = MonsterMgr.Instance.CreateMonster(templeId);
			if (monster.gameObject != null)
			{
				m_WaveMonsterList.Add(monster.gameObject.GetComponent<ObjectData>().objectId);
			}
		}
	}

	public bool IsWaveOver()
	{
		return m_WaveMonsterList.Count == 0;
	}

	public bool IsPause()
	{
		return m_IsPause;
	}

	public void Pause(bool pIsPause)
	{
		m_IsPause = pIsPause;
	}

	public void RemoveMonster(int pMonsterId)
	{
		m_WaveMonsterList.Remove(pMonsterId);
	}
}
