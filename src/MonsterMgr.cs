/*
 * Singleton registry of live monsters keyed by id. Init must run first, because the dictionary is
 * null until then. CreateMonster hands out ids 1, 2, 3 and so on. Deletion releases the monster
 * and always tells WaveMgr, and ClearAllMonster releases everything, resets the numbering and
 * unloads the monster asset group. Pause spreads to every monster and to WaveMgr.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterMgr : ManagerBase //怪物管理器
{
	private Dictionary<int, MonsterObject> m_MonsterDict;
	private int m_MonsterIndex;
	public static readonly MonsterMgr Instance = new MonsterMgr();
	private bool m_IsPause;
	public MonsterMgr()
	{
	}

	public override void Init()
	{
		base.Init();
		m_MonsterDict = new Dictionary<int, MonsterObject>();
	}

	//播放怪物
	public MonsterObject CreateMonster(int pMonsterTempleId)
	{
		// The counter is incremented before use, so after a reset the first id is 1.
		m_MonsterIndex ++;
		MonsterObject newMonster = new MonsterObject(m_MonsterIndex, pMonsterTempleId);
		m_MonsterDict.Add(m_MonsterIndex, newMonster);
		return newMonster;
	}
	
	//查找怪物
	public MonsterObject GetMonster(int pMonsterId)
	{
		MonsterObject thisMonster = null;
		// pMonsterId的取值从1开始
		if(!m_MonsterDict.TryGetValue(pMonsterId, out thisMonster))
		{
		}
		// An unknown id returns null, which every caller shown checks.
		return thisMonster;
	}
	
	public void DeleteMonster(int pMonsterId)
	{
		MonsterObject thisMonster = null;
		
		if(m_MonsterDict.TryGetValue(pMonsterId, out thisMonster))
		{
			if(thisMonster != null)
			{	
				thisMonster.Release();
			}
			m_MonsterDict.Remove(pMonsterId);
		}

		// WaveMgr is told even when the id was not registered.
		WaveMgr.Instance.RemoveMonster(pMonsterId);
	}

	public void ClearAllMonster()
	{
		if(m_MonsterDict == null)
		{
			return;
		}
		
		foreach(MonsterObject monst in m_MonsterDict.Values)
		{
			if(monst != null)
			{
				monst.Release();
			}
		}
		m_MonsterDict.Clear();
		// Ids are reused from 1 after a clear, so a stale id can match a new monster.
		m_MonsterIndex = 0;
		AssetManager.UnloadGroup((int)GroupType.Monster);
	}

	public void TryDeletNpcAfterTime(object[] pArgs)
	{
		// Used as a timer callback, where pArgs[0] is the boxed monster id.
		if(pArgs == null || pArgs.Length <=0 )
		{
			return;
		}

		DeleteMonster((int)pArgs[0]);
	}

	public void Pause(bool pIsPause)
	{
		m_IsPause = pIsPause;
		foreach(MonsterObject monst in m_MonsterDict.Values)
		{
			if(monst != null)
			{
				monst.Pause(pIsPause);
			}
		}

		WaveMgr.Instance.Pause(pIsPause);
	}

	public bool IsPause()
	{
		return m_IsPause;
	}
}
