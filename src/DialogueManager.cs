/*
 * Holds the single dialogue background, fetching it from UIManager on the first ShowBg and reusing
 * it after that.
 */
using UnityEngine;

/// <summary>
/// 对话框管理器: the dialogue background (UINew/Dialogue/UIDialogue) shown behind a story.
/// </summary>
public class DialogueManager : ManagerBase
{
    private static DialogueManager m_Instance;
    public static DialogueManager Instance
    {
        get
        {
            if (m_Instance == null)
                m_Instance = new DialogueManager();
            return m_Instance;
        }
    }

    private UIBase m_Bg;

    public override void Init()
    {
        base.Init();
        // Dropping the cached UI makes the next ShowBg fetch it again.
        m_Bg = null;
    }

    public void ShowBg()
    {
        if (m_Bg == null)
            m_Bg = UIManager.Instance.GetUI("UIDialogue", true);
        if (m_Bg != null)
            m_Bg.Show();
    }

    public void HideBg()
    {
        // Before any ShowBg this does nothing.
        if (m_Bg != null)
            m_Bg.Hide();
    }
}
