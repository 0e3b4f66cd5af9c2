using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the teaching animation "Ani" + id of the guide UI playCount times, then, after the step's
/// sleep time, finishes the story step.
/// </summary>
public class TeachUIAnimMgr : MonoBehaviour
{
    private static TeachUIAnimMgr m_Instance;
    public static TeachUIAnimMgr Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject go = new GameObject("TeachUIAnimMgr");
                m_Instance = go.AddComponent<TeachUIAnimMgr>();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Seconds of one play of an animation.
    /// </summary>
    public float loopTime = 1f;

    private GameObject m_Anim;
    /// <summary>
    /// Counts the plays, so a stopped play's coroutine ends without finishing anything.
    /// </summary>
    private int m_PlayId;
    private int m_StoryId;
    private int m_ActionIndex;

    public void Play(int pAniId, int pStoryId, int pPlayCount, float pSleepTime)
    {
        Stop(false);
        m_StoryId = pStoryId;
        m_ActionIndex = StoryManager.Instance.curActionIndex;

        UIBase guide = UIManager.Instance.GetUI("UIGuide");
        Transform anim = guide == null ? null : guide.transform.Find("Ani" + pAniId);
        m_Anim = anim == null ? null : anim.gameObject;
        if (m_Anim != null)
            m_Anim.SetActive(true);

        StartCoroutine(DoPlay(++m_PlayId, pPlayCount * loopTime + pSleepTime));
    }

    private IEnumerator DoPlay(int pPlayId, float pTime)
    {
        yield return new WaitForSeconds(pTime);
        if (pPlayId == m_PlayId)
            Stop(true);
    }

    /// <summary>
    /// pIsFinish also finishes the story step that played the animation.
    /// </summary>
    public void Stop(bool pIsFinish)
    {
        m_PlayId++;
        if (m_Anim != null)
        {
            m_Anim.SetActive(false);
            m_Anim = null;
        }
        if (pIsFinish)
            StoryManager.FinishAction(m_StoryId, m_ActionIndex);
    }
}
