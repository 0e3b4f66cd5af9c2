/*
 * Race NPC behaviours driven by the gap to the player. Each RaceAIBase subclass gets its NPC
 * through Init and receives RaceAi rows through AddRaceAI. Before acting it calls RefleshValues,
 * which picks the row whose distance band holds the current gap and loads its Params into
 * curValues. The subclasses parse that string in their own formats to pick up props, dodge or ram
 * cars ahead, use shields and missiles by chance, and change speed on a timer. Timed subclasses
 * reschedule themselves through TimeManager and remove the callback in Release.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 赛车的AI
/// </summary>
public class RaceAIBase
{
    /// <summary>
    /// Bands are checked in insertion order and the first match wins, so overlapping bands resolve
    /// to the earlier row.
    /// </summary>
    public List<RaceAi> raceAIList;

    public string curValues;
    public int curRaceAiId;
    /// <summary>
    /// Delay before the next timed attempt. UseMissile reads it from curValues, and RaceChangeSpeed
    /// reads it from its speed data.
    /// </summary>
    public float cdTime;

    public NPCObject npcObj;
    public NpcRace npcRace;
    
    public RaceAIBase()
    {
    }
    public virtual void Init(NPCObject pNpcObject, NpcRace pNpcRace)
    {
        npcObj = pNpcObject;
        npcRace = pNpcRace;
        raceAIList = new List<RaceAi>();
    }
    public void AddRaceAI(RaceAi pRaceAi)
    {
        raceAIList.Add(pRaceAi);
    }

    /// <summary>
    /// The gap is truncated toward zero; the lower bound is inclusive and the upper exclusive. NPC
    /// at 123.7 and player at 100 give 23, which matches [20,30) but not [0,23). Without a player
    /// or a matching band it returns false and keeps the previous values.
    /// </summary>
    public bool RefleshValues()
    {
        if (PlayerManager.GetPlayer() == null)
            return false;
        float playerPoint = PlayerManager.GetPlayer().GetPosition();
        float npcPoint = npcObj.GetPosition();

        int dis = (int)(npcPoint - playerPoint);
        for (int i = 0; i < raceAIList.Count; i++)
        {
            if (dis >= raceAIList[i].Distance[0] && dis < raceAIList[i].Distance[1])
            {
                curRaceAiId = raceAIList[i].ID;
                curValues = raceAIList[i].Params;
                return true;
            }
        }
        return false;
    }

    public virtual void AIUpdate(float pDisTime)
    { }

    public virtual void Release()
    { }
}

/// <summary>
/// (1) 拾取道具
/// </summary>
public class RacePickProp : RaceAIBase
{
    public RacePickProp()
    { }

    /// <summary>
    /// Params are groups separated by ';' whose numbers are separated by ':'; the first number of
    /// the chosen group is the prop type. Empty input gives an empty list.
    /// </summary>
    private List<int[]> GetPropList(string pValue)
    {
        List<int[]> propList = new List<int[]>();
        if (string.IsNullOrEmpty(pValue))
            return propList;

        string[] strArr = pValue.Split(';');
        foreach (string str in strArr)
        {
            int[] intArr = CsvDispose.StringToInts(str, ':');
            propList.Add(intArr);
        }
        return propList;
    }

    public void PickProp()
    {
        if (!RefleshValues())
        {
            Debug.Log("RaceAI 拾取道具:区间范围外什么也没得到.");
            return;
        }
        List<int[]> npcPropList = GetPropList(curValues);
        // ToolMath.RandomItem picks one group, given 1 as its second argument.
        int[] tempArr = ToolMath.RandomItem(npcPropList, 1);
        int propType = tempArr[0];

        // Types outside 0 to 3 do nothing.
        switch (propType)
        {
            case 0:
                ChangeSpeed(1.2f, 1030);
                break;

            case 1:
                ChangeSpeed(0.8f, 3010);
                break;

            case 2:
                GetMissile();
                break;

            case 3:
                GetShield();
                break;

        
        }
    }
    /// <summary>
    /// 改变速度
    /// </summary>
    private void ChangeSpeed(float pSpeedScale, int pFxId)
    {
        if (pSpeedScale >= 1)
        {
            Debug.Log("拾取道具:加速.");
        }
        else 
        {
            Debug.Log("拾取道具:减速.");
        }

        // 3 is passed in the backTime position, the same argument DoChangeSpeed fills from table
        // data.
        npcObj.ChangeSpeedAndBack(pSpeedScale, pFxId, 3);
    }
    /// <summary>
    /// 拿护盾
    /// </summary>
    private void GetShield()
    {
        Debug.Log("拾取道具:护盾.");
        npcRace.AddShield(1);
        npcRace.ReduceMissile(-1);
    }
    /// <summary>
    /// 拿飞弹
    /// </summary>
    private void GetMissile()
    {
        Debug.Log("拾取道具:飞弹.");
        npcRace.AddMissile(1);
        npcRace.ReduceShield(1);
    }
        
}

/// <summary>
/// (2) 撞击怪物
/// </summary>
public class RaceHitNpc : RaceAIBase
{
    private int m_CarLayer;

    private bool m_HasMove;

    public RaceHitNpc()
    { }

    public override void Init(NPCObject pNpcObj, NpcRace pNpcRace)
    {
        base.Init(pNpcObj, pNpcRace);
        this.m_CarLayer = 1 << LayerMask.NameToLayer("Car");
    }

    /// <summary>
    /// 需要主动撞击前方NPC
    /// </summary>
    /// <returns>是否需要主动撞击</returns>
    public bool NeedHitNpc(ref float pSpeedBL)
    {
        int prob = 0;
        // curValues must hold at least two comma-separated fields, a percentage and a speed, and a
        // field that fails to parse becomes 0. The speed is written through the ref even when no
        // hit is chosen.
        string[] strArray = curValues.Split(',');
        int.TryParse(strArray[0], out prob);
        float.TryParse(strArray[1], out pSpeedBL);
        return ToolMath.InProb(prob, 100);
    }

    public override void AIUpdate(float pDisTime)
    {
        if (m_HasMove || npcObj.NpcModel == null)
            return;
        if (!npcObj.FrontHasCar(100, m_CarLayer))
            return;
        if (!RefleshValues())
        {
            return;
        }
        // Set before the choice, so whether the NPC rams or dodges, no new decision is made until
        // ResetMoveState clears it.
        m_HasMove = true;
        // When ramming, NeedHitNpc has already stored the speed in hitNpcSpeed. Otherwise the NPC
        // side-steps as in NAElude, but with a 15 probe.
        if (!NeedHitNpc(ref npcObj.hitNpcSpeed))
        {
            float leftDis = -1, rightDis = -1;
            npcObj.GetLeftRightDis(15, ref leftDis, ref rightDis);
            if (leftDis == -1 && rightDis == -1)
            {
                if (npcObj.GetHorLen() > 0)
                {
                    leftDis = 0;
                }
                else
                {
                    rightDis = 0;
                }
            }
            int move = Random.Range(5, 10);
            float hitNpcMove = (leftDis > rightDis) ? -move : move;
            npcObj.SetHorHitMove(hitNpcMove);
        }
        TimeManager.AddTimeBack(new TimeBackHandle(ResetMoveState), 0, 5, 1);
    }

    private void ResetMoveState(object[] pArgs)
    {
        m_HasMove = false;
    }

    public override void Release()
    {
        base.Release();
        // Removes the pending reset so it does not fire after release.
        TimeManager.RemoveTimeBack(new TimeBackHandle(ResetMoveState));
    }
        
}

/// <summary>
/// (3) 撞击路面
/// </summary>
public class HitRoadsize : RaceAIBase
{
    public HitRoadsize()
    { }


    /// <summary>
    /// 是否需要主动撞击路面
    /// </summary>
    public bool NeedHitRoadsize()
    {

        // Always reports that no road hit is needed.
        return false;
    }
        
}

/// <summary>
/// (4) 使用护盾
/// </summary>
public class UseShield : RaceAIBase
{
    private int m_ShieldCount;

    private FxLoder m_FxLoader;

    public UseShield()
    { }

    public void AddShield(int pCount)
    {
        m_ShieldCount += pCount;
    }
    public void ReduceShield(int pCount)
    {
        this.m_ShieldCount -= pCount;
        // Clamped so that extra reductions leave zero rather than a negative count.
        if (m_ShieldCount < 0)
            m_ShieldCount = 0;
    }

    public void TryUseShield()
    {
        if (m_ShieldCount <= 0)
            return;
        if (!RefleshValues())
        {
            return;
        }
        int prob = 0;
        // Here Params hold a single percentage chance.
        int.TryParse(curValues, out prob);
        if (ToolMath.InProb(prob, 100))
        {
            --m_ShieldCount;
            ShieldStart();
        }
    }

    public void ShieldStart()
    {
        // Registering this instance lets ShieldEnd tell an active shield from one already ended.
        BuffManager.Instnace.NpcShield = this;
        Buff shieldBuff = CsvTable<Buff>.GetRow(Macro.ID_BUFF_SHILED);
        // A shield of this NPC still running gives way: its effect goes and its timer can't end the new one.
        if (m_FxLoader != null)
        {
            m_FxLoader.DestroyFx();
            TimeManager.RemoveTimeBack(new TimeBackHandle(ShieldEnd));
        }
        m_FxLoader = new FxLoder();
        m_FxLoader.LoadFx(shieldBuff.FxId, npcObj.MeshModel.transform, true);

        BuffManager.Instnace.isNpcShield = true;

        // ShieldEnd is registered with the buff's BuffTime.
        TimeManager.AddTimeBack(new TimeBackHandle(ShieldEnd), 0, shieldBuff.BuffTime, 1);
    }

    public void ShieldEnd(System.Object args)
    {
        // A null NpcShield means the shield already ended, so a second call does nothing.
        if (BuffManager.Instnace.NpcShield == null)
            return;
        if (m_FxLoader != null)
        {
            m_FxLoader.DestroyFx();
        }
        m_FxLoader = null;
        BuffManager.Instnace.isNpcShield = false;
        BuffManager.Instnace.NpcShield = null;

        TimeManager.RemoveTimeBack(new TimeBackHandle(ShieldEnd));
    }
        
}

/// <summary>
/// (5) 使用飞弹
/// </summary>
public class UseMissile : RaceAIBase
{
    private int m_MissileCount;

    public UseMissile()
    { }

    /// <summary>
    /// Each gain tries to fire at once.
    /// </summary>
    public void AddMissile(int pCount)
    {
        m_MissileCount += pCount;
        TryUseMissile();
    }

    public void ReduceMissile(int pCount)
    {
        m_MissileCount--;
        if (m_MissileCount < 0)
            m_MissileCount = 0;
    }

    /// <summary>
    /// Params are a chance and a cooldown separated by a comma. The cooldown is re-read whenever a
    /// band matches; otherwise the previous cdTime is kept, which is 0 before any match.
    /// </summary>
    public void TryUseMissile(object[] pArgs = null)
    {
        if (m_MissileCount <= 0)
            return;
        if (RefleshValues())
        {
            int prob = 0;
            string[] strArray = curValues.Split(',');
            int.TryParse(strArray[0], out prob);
            float.TryParse(strArray[1], out cdTime);
            if (ToolMath.InProb(prob, 100))
            {
                --m_MissileCount;
                npcObj.SendMissile();

                HUDRoot.Instance.Play(RaceMissileType.Warning, PlayerManager.GetPlayer().MeshModel.transform);
            }
        }
        
        // While missiles remain, it reschedules itself with cdTime, whether or not it fired this
        // time.
        if (m_MissileCount > 0)
        {
            TimeManager.AddTimeBack(new TimeBackHandle(TryUseMissile), 0, cdTime, 1);
        }
        
    }

    public override void Release()
    {
        base.Release();
        TimeManager.RemoveTimeBack(new TimeBackHandle(TryUseMissile));
    }
        
}

/// <summary>
/// (6)速度变化
/// </summary>
public class RaceChangeSpeed : RaceAIBase
{
    public RaceChangeSpeed()
    { }

    private Dictionary<int, RaceSpeedItem> m_Dic;

    public override void Init(NPCObject pNpcObject, NpcRace pNpcRace)
    {
        base.Init(pNpcObject, pNpcRace);

        m_Dic = new Dictionary<int, RaceSpeedItem>();

        // The first attempt is registered with 10.
        TimeManager.AddTimeBack(new TimeBackHandle(TryChangeSpeed), 0, 10, 1);
    }

    private void TryChangeSpeed(object[] pArgs = null)
    {
        if (!RefleshValues())
        {
            // Outside every band the last delay is kept, or 10 if none was set yet.
            cdTime = cdTime != 0 ? cdTime : 10;
        }
        else
        {
            if (!string.IsNullOrEmpty(curValues))
            {
                RaceSpeedItem raceSpeedItem = null;
                // Each RaceAi row id is parsed once, and the result is reused on later passes
                // through the same band.
                if (!m_Dic.TryGetValue(curRaceAiId, out raceSpeedItem))
                {
                    raceSpeedItem = new RaceSpeedItem(curValues);
                    m_Dic.Add(curRaceAiId, raceSpeedItem);
                }
                float[] data = raceSpeedItem.GetRandomSpeed();
                // A two-number entry is a wait-only option: data[1] becomes the delay and the
                // speed is left alone.
                if (data.Length == 2)
                {
                    cdTime = data[1];
                }
                else
                {
                    DoChangeSpeed(data);
                }
            }
        }

        // Always reschedules, so the cycle continues until Release removes it.
        TimeManager.AddTimeBack(new TimeBackHandle(TryChangeSpeed), 0, cdTime, 1);
    }

    /// <summary>
    /// Expects at least five numbers: 0,1.2,1030,3,8 gives speed factor 1.2, effect 1030, back time
    /// 3 and next delay 8. data[0] is not read here.
    /// </summary>
    private void DoChangeSpeed(float[] pSpeedData)
    {
        float speedBl = pSpeedData[1];
        int fxId = (int)pSpeedData[2];
        float backTime = pSpeedData[3];
        cdTime = pSpeedData[4];

        npcObj.ChangeSpeedAndBack(speedBl, fxId, backTime);
    }

    public override void Release()
    {
        base.Release();
        TimeManager.RemoveTimeBack(new TimeBackHandle(TryChangeSpeed));
    }
}

/// <summary>
/// Holds the options of one Params string, with entries split on ';' and numbers on ','.
/// </summary>
public class RaceSpeedItem
{
    private List<float[]> m_List;

    /// <summary>
    /// 速度 1~3|概率2;1~2|概率1;CD时间|概率3;上一个随机结果概率0
    /// </summary>
    /// <param name="pValue"></param>
    public RaceSpeedItem(string pValue)
    {
        m_List = new List<float[]>();
        string[] eachItems = pValue.Split(';');
        foreach (string str in eachItems)
        {
            float[] floatArr = CsvDispose.StringToFloats(str, ',');
            m_List.Add(floatArr);
        }
    }

    public float[] GetRandomSpeed()
    {
        // ToolMath.RandomItem picks one entry, given 0 as its second argument.
        return ToolMath.RandomItem(m_List, 0);
    }
}
