using UnityEngine;

/// <summary>
/// Waits until the animator's named state has played to the given normalized time, then calls the
/// handler and destroys itself.
/// </summary>
public class AnimTimer : MonoBehaviour
{
    private Animator m_Animator;
    private string m_StateName;
    private float m_NormalizedTime;
    private TimerEndHandle m_Handle;
    private object[] m_Args;
    private bool m_InState;
    private float m_WaitTime;

    public void StartTimer(Animator pAnimator, string pStateName, float pNormalizedTime, TimerEndHandle pHandle, params object[] pArgs)
    {
        m_Animator = pAnimator;
        m_StateName = pStateName;
        m_NormalizedTime = pNormalizedTime;
        m_Handle = pHandle;
        m_Args = pArgs;
        m_InState = false;
        m_WaitTime = 0;
    }

    void Update()
    {
        if (m_Handle == null)
        {
            return;
        }
        m_WaitTime += Time.deltaTime;
        bool finish;
        if (!m_Animator)
        {
            finish = true;
        }
        else
        {
            AnimatorStateInfo info = m_Animator.GetCurrentAnimatorStateInfo(0);
            if (info.IsName(m_StateName))
            {
                m_InState = true;
                finish = info.normalizedTime >= m_NormalizedTime;
            }
            else
            {
                // The state left before the check saw its end, or never started within a normalized
                // time taken as seconds: the animation is counted as done.
                finish = m_InState || m_WaitTime >= m_NormalizedTime;
            }
        }
        if (!finish)
        {
            return;
        }
        TimerEndHandle handle = m_Handle;
        m_Handle = null;
        handle(m_Args);
        Destroy(gameObject);
    }
}
