using UnityEngine;

/// <summary>
/// Moves a transform along x from where it was made (factor 0) by offset (factor 1).
/// </summary>
public class HScroll
{
    private Transform m_Trans;
    private Vector3 m_Start;

    public float offset;

    public HScroll(Transform pTrans)
    {
        m_Trans = pTrans;
        m_Start = pTrans.localPosition;
    }

    public void Update(float pFactor)
    {
        Vector3 p = m_Start;
        p.x += offset * pFactor;
        m_Trans.localPosition = p;
    }

    public void Reset()
    {
        m_Trans.localPosition = m_Start;
    }
}
