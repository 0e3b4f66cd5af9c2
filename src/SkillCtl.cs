/*
 * MonsterSpec is a plain set of monster stats with get/set properties. SkillCtl sits on a
 * monster's GameObject and adds one MonsterSkill component per distinct non-zero skill id from the
 * monster's template. It forwards HP loss and shutdowns to those skills and keeps counters that
 * gate attacking and horizontal movement.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterSpec
{
    private int m_MaxHP = 0;
    public int MaxHP
    {
        set { m_MaxHP = value; }
        get { return m_MaxHP; }
    }
    private int m_HP = 0;
    public int HP
    {
        set { m_HP = value; }
        get { return m_HP; }
    }

    private int m_HitAtk = 0;
    public int HitAtk
    {
        set { m_HitAtk = value; }
        get { return m_HitAtk; }
    }

    private int m_Defend;
    public int Defend
    {
        set { m_Defend = value; }
        get { return m_Defend; }
    }

    private float m_AttackArg;
    public float AttackArg
    {
        set { m_AttackArg = value; }
        get { return m_AttackArg; }
    }

    private MosterType m_Type;
    public MosterType Type
    {
        set { m_Type = value; }
        get { return m_Type; }
    }
}
/// <summary>
/// 怪物技能管理
/// </summary>
public class SkillCtl : MonoBehaviour
{
    private MonsterObject m_MonsterObject;
    private Dictionary<int, MonsterSkill> m_SkillDict;
    private int m_StopCount;
    private bool m_InOnlySelf;

    private int m_LockHorMove;
    public void Init(MonsterObject pMonsterObject)
    {

        //怪物身上的技能
        m_SkillDict = new Dictionary<int, MonsterSkill>();

        m_MonsterObject = pMonsterObject;
        Monster temple = pMonsterObject.GetMonsterTemple();
        int[] skillArr = temple.Skills;
        int skillId = 0;
        for (int i = 0; i < skillArr.Length; i++)
        {
            skillId = skillArr[i];
            // Zero ids and repeats are skipped, so each skill id gets exactly one component.
            if (skillId == 0 || m_SkillDict.ContainsKey(skillId))
                continue;

            MonsterSkill ms = gameObject.AddComponent<MonsterSkill>();
            ms.Init(pMonsterObject, this, skillId);

            m_SkillDict[skillId] = ms;
        }
    }

    public void LessHP(float pLessHP)
    {
        foreach (MonsterSkill ms in m_SkillDict.Values)
        {
            ms.LessHP(pLessHP);
        }
    }

    //根据技能检测能否攻击
    public bool CanAttack()
    {
        // Attacking needs the stop counter at zero or below and no only-self state.
        return m_StopCount <= 0 && !m_InOnlySelf;
    }

    public void EnterOnlySelf()
    {
        m_InOnlySelf = true;
        foreach (MonsterSkill ms in m_SkillDict.Values)
        {
            ms.StopAttack();
        }
    }

    public void LeaveOnlySelf()
    {
        m_InOnlySelf = false;
    }

    /// <summary>
    /// Callers add and later subtract, so the effects nest: +1, +1, -1 leaves 1, which still blocks
    /// attacks.
    /// </summary>
    public void AddStopTime(int pValue)
    {
        m_StopCount += pValue;
    }

    public void CloseSkill(int pSkillId)
    {
        MonsterSkill skill = null;
        if (!m_SkillDict.TryGetValue(pSkillId, out skill))
            return;

        // Removed before closing so that later LessHP and EnterOnlySelf calls no longer reach it.
        // Unknown ids are ignored.
        m_SkillDict.Remove(pSkillId);

        skill.CloseSkill();
    }

    public void LockHorMove(int pValue)
    {
        m_LockHorMove += pValue;
        // Counts nested locks, and the monster stays locked while the sum is positive: +1, +1, -1
        // gives 1.
        bool isLock = m_LockHorMove > 0;
        m_MonsterObject.SetLockHorMove(isLock);
    }

    public void CloseAllSkill()
    {
        // Closes every skill but leaves each in the dictionary, unlike CloseSkill.
        foreach (MonsterSkill ms in m_SkillDict.Values)
        {
            ms.CloseSkill();
        }
    }
}
