using System.Collections.Generic;

/// <summary>
/// 关卡模块: the level objects and the level being played.
/// </summary>
public class GKManager : ManagerBase
{
    private static GKManager m_Instance;
    public static GKManager Instance
    {
        get
        {
            if (m_Instance == null)
                m_Instance = new GKManager();
            return m_Instance;
        }
    }

    /// <summary>
    /// True from entering a level's game screen until leaving it.
    /// </summary>
    public bool m_isJustIntoGK;

    private Dictionary<int, GKInfo> m_GKDic = new Dictionary<int, GKInfo>();

    public override void Init()
    {
        base.Init();
        m_GKDic.Clear();
        m_isJustIntoGK = false;
    }

    public static GKInfo GetGKObject(int pId)
    {
        GKInfo gk;
        if (!Instance.m_GKDic.TryGetValue(pId, out gk))
        {
            gk = new GKInfo(pId);
            Instance.m_GKDic.Add(pId, gk);
        }
        return gk;
    }

    /// <summary>
    /// Unlocks the level; the saved progress only moves forward.
    /// </summary>
    public static void SetGKActive(int pId)
    {
        UIMap.SetWillPlayingLevel(pId);
    }

    /// <summary>
    /// The level being played: the selected level while its game screen shows, else null.
    /// </summary>
    public static GKInfo CurGKObject()
    {
        if (!Instance.m_isJustIntoGK)
            return null;
        return RaceLevel.Need.gk;
    }

    /// <summary>
    /// 是否Boss战
    /// </summary>
    public static bool InWar
    {
        get
        {
            GKInfo cur = CurGKObject();
            return cur != null && cur.level != null && cur.level.War == 1;
        }
    }

    public void HitNpc()
    {
        GKInfo cur = CurGKObject();
        if (cur != null)
            cur.hitNpc++;
    }

    public void ResetCurCount(int pCount)
    {
        GKInfo cur = CurGKObject();
        if (cur != null)
            cur.curCount = pCount;
    }
}
