/*
 * Lock, reached through LockNpc or LockPlayer, reuses or adds a LockCar on the effect object,
 * finds the missile's CarMove among the effect's parents, picks a random NPC target only for the
 * npc type, and then shows the effect. Each Update reads the target's road length and sideways
 * offset. It sets Dir toward the target and moves the CarMove sideways at its corner speed. A
 * frame does nothing while the CarMove, the player or the NPC model is missing.
 */
using UnityEngine;

/// <summary>
/// 飞弹的锁定: 挂在飞弹的锁定特效上, 显示它, 并每帧让飞弹的CarMove追向目标的路长和横向位置
/// </summary>
public class LockCar : MonoBehaviour
{
    private MissileLockType m_LockType;
    private NPCObject m_Npc;
    private CarMove m_CarMove;

    public static void LockNpc(GameObject pFxObj)
    {
        Lock(pFxObj, MissileLockType.npc);
    }

    public static void LockPlayer(GameObject pFxObj)
    {
        Lock(pFxObj, MissileLockType.player);
    }

    private static void Lock(GameObject pFxObj, MissileLockType pLockType)
    {
        LockCar tLock = pFxObj.GetComponent<LockCar>();
        if (tLock == null)
        {
            tLock = pFxObj.AddComponent<LockCar>();
        }
        tLock.m_LockType = pLockType;
        tLock.m_CarMove = pFxObj.GetComponentInParent<CarMove>();
        // Relocking as player drops any NPC kept from an earlier npc lock.
        tLock.m_Npc = pLockType == MissileLockType.npc ? NPCManager.GetRandomActor() : null;
        pFxObj.SetActive(true);
    }

    void Update()
    {
        if (m_CarMove == null)
        {
            return;
        }
        float tLen, tHorLen;
        if (m_LockType == MissileLockType.player)
        {
            PlayerObject tPlayer = PlayerManager.GetPlayer();
            if (tPlayer == null)
            {
                return;
            }
            tLen = tPlayer.GetPosition();
            tHorLen = tPlayer.GetHorLen();
        }
        else
        {
            if (m_Npc == null || !m_Npc.NpcModel)
            {
                return;
            }
            tLen = m_Npc.GetPosition();
            tHorLen = m_Npc.GetHorLen();
        }
        // Example: a target at 120 with the missile at 100 gives Dir 1, and a target at 80 gives
        // -1; equal lengths give 1.
        m_CarMove.Dir = tLen >= m_CarMove.Len ? 1 : -1;
        m_CarMove.HorMoveTo(tHorLen, m_CarMove.CornerSpeed);
    }
}
