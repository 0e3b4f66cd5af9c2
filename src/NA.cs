/*
 * NPC behaviours selected by type. CreateNpcAi builds the matching subclass and binds it to its
 * NPCObject through Init, and the caller then drives it with NpcUpdate and clears it with Reset.
 * Each behaviour acts once and sets a busy flag so later frames skip. A callback registered with
 * TimeManager clears the flag again. NABlock steers sideways by comparing horizontal offsets,
 * NAElude side-steps a car ahead, and NAPursue lines up with the player and later deletes its NPC
 * through NPCManager.
 */
using UnityEngine;

/// <summary>
/// NpcAi基类
/// </summary>
public class NABase
{
    protected NPCObject npcObject;
    public NABase()
    {

    }

    /// <summary>
    /// An unmatched type returns null without calling Init, and the Race case builds an NpcRace.
    /// </summary>
    public static NABase CreateNpcAi(NAType pNpcAIType, NPCObject pNpcObj)
    {
        NABase npcAI = null;
        switch (pNpcAIType)
        {
            case NAType.Elude:
                npcAI = new NAElude();
                break;
            case NAType.Block:
                npcAI = new NABlock();
                break;
            case NAType.Pursue:
                npcAI = new NAPursue();
                break;
            case NAType.Race:
                npcAI = new NpcRace();
                break;
        }
        if (npcAI != null)
        {
            npcAI.Init(pNpcObj);
        }
        return npcAI;
    }

    /// <summary>
    /// 根据NPC的对象进行初始化
    /// </summary>
    public virtual void Init(NPCObject pNpcObj)
    {
        this.npcObject = pNpcObj;
    }

    /// <summary>
    /// 更新NPC
    /// </summary>
    public virtual void NpcUpdate(float pDisTime)
    { }

    public virtual void Reset()
    { }

    public virtual void Release()
    { }
}

/// <summary>
/// 阻挡AI
/// </summary>
public class NABlock : NABase
{
    /// <summary>
    /// True from the moment a block starts until StopHorTurn or Reset clears it.
    /// </summary>
    private bool m_HasBlock;
    private Vector3 m_PlayerPoint;
    private Vector3 m_NpcPoint;

    public NABlock()
    {
    }

    public override void NpcUpdate(float pDisTime)
    {
        if (m_HasBlock)
            return;

        // GetPlayer is dereferenced directly, so a player must exist while this behaviour runs.
        m_PlayerPoint = PlayerManager.GetPlayer().CarModel.transform.position;

        if (npcObject.NpcModel == null)
            return;

        m_NpcPoint = npcObject.NpcModel.transform.position;

        float dis = Vector3.Distance(m_PlayerPoint, m_NpcPoint);
        if (dis >= Config.BlockDisMin)
        {
            m_HasBlock = true;

            // Positive when the NPC's horizontal offset exceeds the player's, which turns it Left;
            // zero or negative turns it Right.
            float len = npcObject.GetHorLen() - PlayerManager.GetPlayer().GetHorLen();
            if (len > 0)
            {
                npcObject.EnterHorMove(MoveType.Left);

                npcObject.HorTurn(MoveType.Left);
            }
            else
            {
                npcObject.EnterHorMove(MoveType.Right);
                npcObject.HorTurn(MoveType.Right);
            }
            // StopHorTurn is registered with a random value from 0.5 to 1, and it releases the
            // turn and the flag.
            TimeManager.AddTimeBack(new TimeBackHandle(StopHorTurn), 0, Random.Range(0.5f, 1),1);
        }
    }

    private void StopHorTurn(object[] pArgs)
    {
        m_HasBlock = false;
        npcObject.StopHorTurn();

    }

    public override void Reset()
    {
        m_HasBlock = false;
    }
}

/// <summary>
/// 闪避AI
/// </summary>
public class NAElude : NABase
{
    private int m_CarLayer;

    private bool m_HasMove;

    public NAElude()
    {
        // Bit mask for the Car layer, in the form FrontHasCar takes.
        m_CarLayer = 1 << LayerMask.NameToLayer("Car");
    }

    public override void NpcUpdate(float pDisTime)
    {
        if (npcObject.NpcModel == null || m_HasMove)
            return;
        if (!npcObject.FrontHasCar(30, m_CarLayer))
            return;
        m_HasMove = true;
        // -1 marks a side with no distance reported. When neither side is reported, the sign of
        // the horizontal offset picks one side by setting it to 0.
        float leftDis = -1, rightDis = -1;
        npcObject.GetLeftRightDis(10, ref leftDis, ref rightDis);
        if (leftDis == -1 && rightDis == -1)
        {
            if (npcObject.GetHorLen() > 0)
            {
                leftDis = 0;
            }
            else 
            {
                rightDis = 0;
            }
        }
        int move = Random.Range(5, 10);
        // Random.Range with ints gives 5 to 9. With leftDis 0, rightDis -1 and move 7, the result
        // is -7.
        float hitMove = (leftDis > rightDis) ? -move : move;
        npcObject.SetHorHitMove(hitMove);
        TimeManager.AddTimeBack(new TimeBackHandle(ResetMoveState), 0, 1, 1);
    }

    public override void Reset()
    {
        m_HasMove = false;
    }

    private void ResetMoveState(object[] pArgs)
    {
        m_HasMove = false;
    }
}

/// <summary>
/// 追击AI
/// </summary>
public class NAPursue : NABase
{

    private bool m_InPlayerFront;
    private float m_Dis;

    public NAPursue()
    {
        
    }

    public override void NpcUpdate(float pDisTime)
    {
        // Difference of the two GetPosition values; a value of 2 or more triggers the one-time
        // lane change toward the player's horizontal offset.
        m_Dis = npcObject.GetPosition() - PlayerManager.GetPlayer().GetPosition();
        if (m_Dis >= 2 && !m_InPlayerFront)
        {
            m_InPlayerFront = true;
            float len = PlayerManager.GetPlayer().GetHorLen();
            npcObject.HorMoveTo(len, 10);
        }
        // Once the gap reaches Config.PursueStopLen the NPC stops, policeCanHit is set, and
        // RemoveNpc is registered with 3.
        if (m_Dis >= Config.PursueStopLen)
        {
            npcObject.StopMove();
            
            npcObject.policeCanHit = true;

            TimeManager.AddTimeBack(new TimeBackHandle(RemoveNpc), 0, 3, 1);

        }
    }


    private void RemoveNpc(object[] pArgs)
    {
        NPCManager.DeleteNpc(npcObject.NpcId);
    }

    /// <summary>
    /// Clears only the lane-change flag.
    /// </summary>
    public override void Reset()
    {
        m_InPlayerFront = false;

    }
}
