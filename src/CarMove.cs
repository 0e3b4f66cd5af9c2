/*
 * Moves an object along the straight axis of a MoveSection. Len is the distance along z and HorLen
 * the sideways offset along x, both measured from the section's Origin, and Place writes them into
 * the position with y unchanged. PrepareMove must come before any movement. Each Update eases
 * Speed and HorLen toward their targets, then calls the Init callback with the frame time.
 */
using UnityEngine;

/// <summary>
/// 让对象沿MoveSection的直道前进: 速度以Acc逼近MaxSpeed, 横向以给定速度移向目标偏移.
/// Dir 为-1时逆行. 每帧移动后回调pOnMove(dt).
/// </summary>
public class CarMove : MonoBehaviour
{
    public const float RoadHalf = 8f;

    public float MaxSpeed;
    public float Acc;
    public float CornerSpeed;
    public float Speed;
    public float Len;
    public float HorLen;
    public int Dir = 1;

    private MoveSection m_Section;
    private bool m_IsMove;
    private float m_HorTarget;
    private float m_HorSpeed;
    private System.Action<float> m_OnMove;

    public void Init(float pMaxSpeed, float pAcc, float pCornerSpeed, System.Action<float> pOnMove)
    {
        MaxSpeed = pMaxSpeed;
        Acc = pAcc;
        CornerSpeed = pCornerSpeed;
        m_OnMove = pOnMove;
    }

    public void PrepareMove(MoveSection pSection)
    {
        m_Section = pSection;
        m_IsMove = true;
        FitToPosition(transform.position);
    }

    public void FitToPosition(Vector3 pPosition)
    {
        Vector3 tOrigin = m_Section.Origin;
        // Reads the section's Origin, so this needs PrepareMove to have set the section.
        SetToLen(pPosition.z - tOrigin.z, pPosition.x - tOrigin.x);
    }

    public void SetToLen(float pLen, float pHorLen)
    {
        Len = pLen;
        HorLen = pHorLen;
        // The target is reset too, so the object doesn't drift back toward an earlier target after
        // the jump.
        m_HorTarget = pHorLen;
        Place();
    }

    /// <summary>
    /// 横向移向pHorLen(限制在路面内), 每秒移动pSpeed
    /// </summary>
    public void HorMoveTo(float pHorLen, float pSpeed)
    {
        m_HorTarget = Mathf.Clamp(pHorLen, -RoadHalf, RoadHalf);
        m_HorSpeed = pSpeed;
    }

    public void StopMove()
    {
        m_IsMove = false;
        Speed = 0f;
    }

    void Update()
    {
        if (!m_IsMove || m_Section == null)
        {
            return;
        }
        float tDt = Time.deltaTime;
        Speed = Toward(Speed, MaxSpeed, Acc * tDt);
        // A Dir of -1 makes Len shrink, moving the object toward negative z for a positive Speed.
        Len += Speed * tDt * Dir;
        HorLen = Toward(HorLen, m_HorTarget, m_HorSpeed * tDt);
        Place();
        if (m_OnMove != null)
        {
            m_OnMove(tDt);
        }
    }

    private void Place()
    {
        if (m_Section == null)
        {
            return;
        }
        Vector3 tOrigin = m_Section.Origin;
        transform.position = new Vector3(tOrigin.x + HorLen, transform.position.y, tOrigin.z + Len);
    }

    private static float Toward(float pFrom, float pTo, float pStep)
    {
        // Snaps when within one step: from 10 toward 12 with a step of 0.5 gives 10.5, and from
        // 11.8 gives exactly 12.
        if (Mathf.Abs(pTo - pFrom) <= pStep)
        {
            return pTo;
        }
        return pFrom + (pTo > pFrom ? pStep : -pStep);
    }
}
