using UnityEngine;
using System.Collections;

/// <summary>
/// One-shot timer object: after the time in scaled seconds it calls the handler with its arguments
/// and destroys itself.
/// </summary>
public class Timer : MonoBehaviour
{
    private TimerEndHandle m_Handle;
    private object[] m_Args;

    public void StartTimer(float pTime, TimerEndHandle pHandle, params object[] pArgs)
    {
        m_Handle = pHandle;
        m_Args = pArgs;
        StartCoroutine(WaitEnd(pTime));
    }

    IEnumerator WaitEnd(float pTime)
    {
        yield return new WaitForSeconds(pTime);
        if (m_Handle != null)
        {
            m_Handle(m_Args);
        }
        m_Handle = null;
        m_Args = null;
        Destroy(gameObject);
    }
}
