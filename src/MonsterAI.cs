/*
 * Holds a monster's attack timing and runs it as a cycle in TryAttack. While m_InRun stays true,
 * the cycle waits the attack interval, sets the attacking flag, waits the attack duration, clears
 * the flag, and then waits the pause time. AddStopTime and RemoveStopTime bracket that pause.
 */
using UnityEngine;
using System.Collections;

public class MonsterAI : MonoBehaviour 
{
	private MonsterObject m_MonsterObject; //怪物实例
	private int m_SkillId;		//技能ID
	private int m_AtkTime;		//攻击时长
	private int m_AtkDis;		//攻击间隔
	private int m_ActProb;		//触发几率
	private float m_ActHP;		//触发的最少怪物血量
	private int m_StopTime;		//暂停时长
	private int m_Replace;		//弹幕衔接模式
	private bool m_InActive;
	private bool m_Attacking;	//是否正在发射
	private bool m_InRun = true;
	public MonsterAI()
	{

	}

	public void SetMonsterAI(MonsterObject pMonsterObject)
	{
		m_MonsterObject = pMonsterObject;
	}

	public void LessHP(float pLessHP)
	{
	}	

	private void DoAttack()
	{
		m_Attacking = true;
	}

	private void StopAttack()
	{
		// Clearing the flag is skipped when no attack is running.
		if(!m_Attacking)
		{
			return;
		}
		m_Attacking = false;
	}
	
	private void AddStopTime()
	{

	}

	private void RemoveStopTime()
	{

	}

	IEnumerator TryAttack()
	{
		while(m_InRun)
		{
			// The int fields are taken as seconds, so an m_AtkDis of 2 waits 2.0 seconds.
			yield return new WaitForSeconds(m_AtkDis);
			DoAttack();
			yield return new WaitForSeconds(m_AtkTime);
			StopAttack();
			AddStopTime();
			yield return new WaitForSeconds(m_StopTime);
			RemoveStopTime();
		}
	}
}
