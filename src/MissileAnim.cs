/*
 * Fires the "down" trigger on the missile's Animator. When a handler is given, it polls layer 0
 * every frame until "missile_down" has played through once, then calls the handler with the stored
 * arguments. LoadAnimator must run before PlayDownAnim.
 */
using UnityEngine;

public class MissileAnim : MonoBehaviour
{
    private Animator m_Animator;

    private string m_AnimName;
    private bool m_isCheck;
    private TimerEndHandle m_Handle;
    private object[] m_Args;
	// Use this for initialization
	void Start ()
    {
        m_isCheck = false;
    }

    // Update is called once per frame
    void Update ()
    {
        if (m_isCheck && m_Animator)
        {
            var tCurState = m_Animator.GetCurrentAnimatorStateInfo(0);
            // normalizedTime reaches 1 at the end of the first play, and clearing m_isCheck makes
            // the handler fire only once.
            if (tCurState.IsName(m_AnimName) && tCurState.normalizedTime >= 1)
            {
                m_Handle(m_Args);
                m_isCheck = false;
            }            
        }
    }

    public void LoadAnimator()
    {
        m_Animator = GetComponent<Animator>();
    }

    /// <summary>
    /// Replaces any pending callback; only one can wait at a time.
    /// </summary>
    void SetCallBack(TimerEndHandle handle, object[] args, string animName)
    {
        m_Handle = handle;
        m_Args = args;
        m_AnimName = animName;
        m_isCheck = true;
    }

    public void PlayDownAnim(TimerEndHandle handle, params object[] args)
    {
        m_Animator.SetTrigger("down");
        if (handle != null)
        {
            SetCallBack(handle, args, "missile_down");
        }            
    }
}
