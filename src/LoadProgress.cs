using UnityEngine;

/// <summary>
/// The loading bar: each stage has a weight and reports its own fraction from 0 to 1; a stage
/// counts in full once it reports 1, and the next report starts the next stage. At full the
/// loading screen closes.
/// </summary>
public class LoadProgress
{
    private static float m_FinishProgress;
    private static float m_Progress;
    private static bool m_HasFinish;

    public static float Progress
    {
        get
        {
            return m_Progress;
        }
    }

    public static void RestartProgress()
    {
        m_FinishProgress = 0;
        m_Progress = 0;
        m_HasFinish = false;
    }

    /// <summary>
    /// Example: weight 0.5 reported at 0.25, 0.5, 1 gives 0.125, 0.25, 0.5; a stage of weight 0.2
    /// then at 1 gives 0.7. The total stops at 1.
    /// </summary>
    public static void AddProgress(float pProgress, float pWeight)
    {
        pProgress = Mathf.Clamp01(pProgress);
        m_Progress = m_FinishProgress + pProgress * pWeight;
        // Weights summing to 1 may add up to a hair below it in float.
        if (m_Progress > 0.999f)
        {
            m_Progress = 1;
        }
        if (pProgress >= 1)
        {
            m_FinishProgress = m_Progress;
        }
        // 加载完成: the loading screen gives way to the main screen, once per restart.
        if (m_Progress >= 1 && !m_HasFinish)
        {
            m_HasFinish = true;
            UIChange.ShowLoadingFor(UIGame.gt, false);
            if (UIChange.instance != null)
            {
                UIChange.instance.ChangeTo("Main");
            }
        }
    }
}
