/*
 * Spawns NPC cars ahead of the player. StartBirth sets the first spawn distance. Each CheckBirth
 * call spawns at most one NPC there, in a random lane with a random ordinary AI type, once the
 * player is close enough, then moves the next distance on by BirthGap.
 */
using UnityEngine;

/// <summary>
/// 生成NPC车. 跑动中每隔BirthGap在玩家前方BirthAhead处生成一辆普通NPC.
/// </summary>
public class NPCBirthMgr : ManagerBase
{
    public static NPCBirthMgr Instance = new NPCBirthMgr();

    private const float BirthAhead = 120f;
    private const float BirthGap = 60f;
    private static readonly float[] m_Lanes = new float[] { -5f, 0f, 5f };
    private static readonly NAType[] m_AiTypes = new NAType[] { NAType.None, NAType.Elude, NAType.Block };

    private int m_NextId;
    private float m_NextLen;

    public override void Init()
    {
        base.Init();
        m_NextId = 1;
    }

    public NPCObject BirthNpc(NAType pAiType, float pLen, float pHorLen, bool pReverse)
    {
        // Ids count up from 1 after Init, and each NPC takes the next one.
        NPCObject tNpc = new NPCObject(m_NextId++, pAiType, MoveSection.FirstSection(), pLen, pHorLen, pReverse);
        NPCManager.AddNpc(tNpc);
        return tNpc;
    }

    public void StartBirth(float pPlayerLen)
    {
        m_NextLen = pPlayerLen + BirthAhead;
    }

    public void CheckBirth(float pPlayerLen)
    {
        // Spawns once the point BirthAhead in front of the player reaches m_NextLen. For example,
        // StartBirth at 0 sets 120, so the first check spawns at 120 and sets 180; the next spawn
        // comes when the player reaches 60.
        if (pPlayerLen + BirthAhead < m_NextLen)
        {
            return;
        }
        BirthNpc(m_AiTypes[Random.Range(0, m_AiTypes.Length)], m_NextLen, m_Lanes[Random.Range(0, m_Lanes.Length)], false);
        m_NextLen += BirthGap;
    }
}
