using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Sits on the start UI (UINew/Start/UIStart): switches the main screens, shows the loading
/// screen, the guide blocker and the top bar (peek).
/// </summary>
public class UIChange : MonoBehaviour
{
    public static UIChange instance;

    /// <summary>
    /// 加载界面
    /// </summary>
    public static UIBase loading;

    /// <summary>
    /// Short names the game uses for its screens.
    /// </summary>
    private static readonly Dictionary<string, string> m_ScreenNames = new Dictionary<string, string>
    {
        { "Main", "UIMain" },
        { "Chapters", "UIMap" },
        { "Ready", "UIReady" },
        { "Game", "UIGame" },
        { "Notice", "UINotice" },
        { "PJ", "UIPJ" },
    };

    /// <summary>
    /// 顶部栏
    /// </summary>
    public GameObject peek;
    /// <summary>
    /// 引导时挡住导航按钮
    /// </summary>
    public GameObject guideUI;
    /// <summary>
    /// 切换时的遮罩
    /// </summary>
    public GameObject curtain;

    private UIBase m_CurUI;

    public UIBase curUI
    {
        get { return m_CurUI; }
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Shows or hides the loading screen before a game of type pType.
    /// </summary>
    public static void ShowLoadingFor(GameType pType, bool pShow)
    {
        Debug.Log("ShowLoadingFor " + pType + " show=" + pShow);
        if (loading == null)
        {
            loading = UIManager.Instance.GetUI("UILoading", pShow);
        }
        if (loading == null)
            return;

        if (pShow)
            loading.Show();
        else
            loading.Hide();
    }

    /// <summary>
    /// Hides the current screen and shows the one named (a short name such as "Chapters" or the
    /// screen's own name such as "UIMap").
    /// </summary>
    public void ChangeTo(string pName)
    {
        string uiName;
        if (!m_ScreenNames.TryGetValue(pName, out uiName))
            uiName = pName;

        UIBase next = UIManager.Instance.GetUI(uiName, true);
        if (next == null)
        {
            Debug.LogError("ChangeTo unknown ui: " + pName);
            return;
        }
        if (m_CurUI != null && m_CurUI != next)
            m_CurUI.Hide();
        m_CurUI = next;
        if (next.InShowing())
            next.OnShow();
        else
            next.Show();
    }

    /// <summary>
    /// Opens the screen that holds the StoryUI element pUIId.
    /// </summary>
    public void JumpTo(int pUIId)
    {
        StoryUI row = CsvTable<StoryUI>.GetRow(pUIId);
        if (row == null)
            return;
        string path = row.UIPath;
        int slash = path.IndexOf('/');
        ChangeTo(slash < 0 ? path : path.Substring(0, slash));
    }

    public void SetGuideUIActive(bool pActive)
    {
        if (guideUI != null)
            guideUI.SetActive(pActive);
    }

    public void HidePeek()
    {
        if (peek != null)
            peek.SetActive(false);
    }

    public void ShowPeek()
    {
        if (peek != null)
            peek.SetActive(true);
    }

    /// <summary>
    /// Covers the screen, runs pCallBack on the next frame, and uncovers it a frame later.
    /// </summary>
    public void LoadAys(Action pCallBack)
    {
        StartCoroutine(DoLoadAys(pCallBack));
    }

    private IEnumerator DoLoadAys(Action pCallBack)
    {
        if (curtain != null)
            curtain.SetActive(true);
        yield return null;
        if (pCallBack != null)
            pCallBack();
        yield return null;
        if (curtain != null)
            curtain.SetActive(false);
    }
}
