/*
 * Fires named triggers on an NPC car's Animator. Awake uses an Animator found among the children,
 * or adds an empty one to the root so the play methods always have a target.
 */
using UnityEngine;

/// <summary>
/// NPC车的动画
/// </summary>
public class NPCAnim : MonoBehaviour
{
    private Animator m_Animator;

    void Awake()
    {
        m_Animator = GetComponentInChildren<Animator>();
        if (m_Animator == null)
        {
            m_Animator = gameObject.AddComponent<Animator>();
        }
    }

    public void PlayHitInWar()
    {
        m_Animator.SetTrigger("hitInWar");
    }

    public void PlayRotateAnim()
    {
        m_Animator.SetTrigger("rotate");
    }
}
