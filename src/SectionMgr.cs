/// <summary>
/// 特殊路段: 在其中玩家无敌, 每次撞击扣掉一段特殊时间, 用完即离开
/// </summary>
public class SectionMgr : ManagerBase
{
    public static SectionMgr Instance = new SectionMgr();

    /// <summary>
    /// Each hit removes one second, so StartSpecial(2.5) survives two hits and ends on the third:
    /// 2.5 to 1.5 to 0.5 to -0.5, which is clamped to 0.
    /// </summary>
    public const float HitCostTime = 1f;

    public static bool inSpecial;
    private static float m_SpecialTime;

    public override void Init()
    {
        base.Init();
        inSpecial = false;
        m_SpecialTime = 0f;
    }

    public static void StartSpecial(float pTime)
    {
        m_SpecialTime = pTime;
        // A zero or negative time leaves the special section closed at once.
        inSpecial = pTime > 0;
    }

    public static void ReduceSpecialTime()
    {
        m_SpecialTime -= HitCostTime;
        if (m_SpecialTime <= 0)
        {
            m_SpecialTime = 0f;
            inSpecial = false;
        }
    }
}
