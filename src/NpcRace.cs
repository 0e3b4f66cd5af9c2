/// <summary>
/// 比赛NPC的AI: 按RaceAi表(ID/100为种类)的距离区间拾取道具, 撞车, 用护盾, 发飞弹, 变速
/// </summary>
public class NpcRace : NABase
{
    /// <summary>
    /// 每隔这么多秒拾取一次道具并试着用护盾
    /// </summary>
    private const float PropTime = 3f;

    /// <summary>
    /// Each part gets the table rows of its own kind and is driven from NpcUpdate or by the count
    /// methods below.
    /// </summary>
    private RacePickProp m_PickProp = new RacePickProp();
    private RaceHitNpc m_HitNpc = new RaceHitNpc();
    private UseShield m_UseShield = new UseShield();
    private UseMissile m_UseMissile = new UseMissile();
    private RaceChangeSpeed m_ChangeSpeed = new RaceChangeSpeed();
    private float m_Time;

    public override void Init(NPCObject pNpcObj)
    {
        base.Init(pNpcObj);
        // Every part is initialised before any rows are added, so AddRaceAI always reaches an
        // initialised part.
        RaceAIBase[] tAis = new RaceAIBase[] { m_PickProp, m_HitNpc, m_UseShield, m_UseMissile, m_ChangeSpeed };
        foreach (RaceAIBase tAi in tAis)
        {
            tAi.Init(pNpcObj, this);
        }
        foreach (RaceAi tRow in CsvTable<RaceAi>.GetTable().Values)
        {
            // The kind is the id divided by 100 with integer division: row 405 goes to the shield
            // part (kind 4). Kind 3 and any other unlisted kind are ignored.
            RaceAIBase tAi = GetRaceAI(tRow.ID / 100);
            if (tAi != null)
            {
                tAi.AddRaceAI(tRow);
            }
        }
    }

    private RaceAIBase GetRaceAI(int pKind)
    {
        switch (pKind)
        {
            case 1: return m_PickProp;
            case 2: return m_HitNpc;
            case 4: return m_UseShield;
            case 5: return m_UseMissile;
            case 6: return m_ChangeSpeed;
        }
        return null;
    }

    public override void NpcUpdate(float pDisTime)
    {
        // Hitting runs on every update; picking props and trying the shield happen only once every
        // PropTime seconds.
        m_HitNpc.AIUpdate(pDisTime);
        m_Time += pDisTime;
        if (m_Time >= PropTime)
        {
            // Reset to 0 instead of subtracting 3, so if an update brings the timer to 3.2, the
            // extra 0.2 is dropped.
            m_Time = 0f;
            m_PickProp.PickProp();
            m_UseShield.TryUseShield();
        }
    }

    public void AddShield(int pCount)
    {
        m_UseShield.AddShield(pCount);
    }

    public void ReduceShield(int pCount)
    {
        m_UseShield.ReduceShield(pCount);
    }

    public void AddMissile(int pCount)
    {
        m_UseMissile.AddMissile(pCount);
    }

    public void ReduceMissile(int pCount)
    {
        m_UseMissile.ReduceMissile(pCount);
    }

    public override void Release()
    {
        m_HitNpc.Release();
        m_UseMissile.Release();
        m_ChangeSpeed.Release();
        // Ends the shield only when the buff manager's current NPC shield is this racer's, so
        // another racer's shield stays.
        if (BuffManager.Instnace.NpcShield == m_UseShield)
        {
            m_UseShield.ShieldEnd(null);
        }
    }
}
