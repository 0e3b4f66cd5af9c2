using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 新手引导: the guide overlay (UINew/Guide/UIGuide) that blocks the interface, points at one
/// element with a message and limits which buttons work while a story step runs.
/// </summary>
public class Tutorial
{
    public static readonly Tutorial instance = new Tutorial();

    private UIBase m_Guide;
    private GameObject m_Mask;
    private Transform m_Finger;
    private UILabel m_Msg;

    private int m_StoryId;
    private ActUI m_CurAct;
    private GameObject m_Target;
    private UIBase m_CurUI;

    private List<GameObject> m_HideList = new List<GameObject>();
    private List<UIButton> m_DisableBtns = new List<UIButton>();

    private void LoadGuide()
    {
        if (m_Guide != null)
            return;
        m_Guide = UIManager.Instance.GetUI("UIGuide", true);
        Transform trans = m_Guide.transform;
        m_Mask = trans.Find("Mask").gameObject;
        m_Finger = trans.Find("Finger");
        m_Msg = trans.Find("Msg").GetComponent<UILabel>();
        UIEventListener.Get(m_Mask).onClick += OnMaskClick;
    }

    /// <summary>
    /// Starts the overlay of story pStoryId with the interface locked.
    /// </summary>
    public void OnBegin(int pStoryId, int pUIId, string pUIPath)
    {
        LoadGuide();
        m_StoryId = pStoryId;
        m_Guide.Show();
        m_Finger.gameObject.SetActive(false);
        m_Msg.text = string.Empty;
        EnableUI(false);
    }

    public void OnFinished(int pStoryId)
    {
        if (m_Guide == null || m_StoryId != pStoryId)
            return;
        ClearTarget();
        m_CurAct = null;
        for (int i = 0; i < m_HideList.Count; i++)
        {
            if (m_HideList[i])
                m_HideList[i].SetActive(true);
        }
        m_HideList.Clear();
        SetEnableBtns(null);
        EnableUI(true);
        m_Guide.Hide();
        m_StoryId = 0;
    }

    /// <summary>
    /// Points at the element of the step. A clickable element finishes the step when tapped;
    /// otherwise a tap on the mask does.
    /// </summary>
    public void OnShow(ActUI pAct)
    {
        LoadGuide();
        ClearTarget();
        m_CurAct = pAct;

        StoryUI row = CsvTable<StoryUI>.GetRow(pAct.UIId);
        Transform target = row == null ? null : FindInUI(row.UIPath);
        if (target == null)
        {
            // The screen isn't showing yet; Enter shows the step when it is.
            return;
        }

        m_Finger.gameObject.SetActive(pAct.isFocusEffectVisible);
        m_Finger.position = target.position;
        m_Finger.localPosition += new Vector3(pAct.offset.x, pAct.offset.y, 0);
        m_Finger.localEulerAngles = new Vector3(0, 0, pAct.rotation);
        m_Msg.text = pAct.msg;
        m_Msg.transform.localPosition = m_Finger.localPosition + new Vector3(pAct.msgOffset.x, pAct.msgOffset.y, 0);

        if (pAct.isClickEnable)
        {
            m_Target = target.gameObject;
            UIEventListener.Get(m_Target).onClick += OnTargetClick;
        }
    }

    public void EnableUI(bool pEnable)
    {
        if (m_Mask != null)
            m_Mask.SetActive(!pEnable);
    }

    /// <summary>
    /// Only the buttons named in pNames stay usable on the showing screens; null enables all again.
    /// </summary>
    public void SetEnableBtns(List<string> pNames)
    {
        for (int i = 0; i < m_DisableBtns.Count; i++)
        {
            if (m_DisableBtns[i])
                m_DisableBtns[i].enabled = true;
        }
        m_DisableBtns.Clear();
        if (pNames == null)
            return;

        foreach (Transform ui in UIManager.Instance.root)
        {
            if (!ui.gameObject.activeSelf)
                continue;
            UIButton[] btns = ui.GetComponentsInChildren<UIButton>();
            for (int i = 0; i < btns.Length; i++)
            {
                if (!pNames.Contains(btns[i].name))
                {
                    btns[i].enabled = false;
                    m_DisableBtns.Add(btns[i]);
                }
            }
        }
    }

    /// <summary>
    /// Hides the named widgets of the showing screens until the overlay finishes.
    /// </summary>
    public void HideWidgets(List<string> pNames)
    {
        for (int i = 0; i < pNames.Count; i++)
        {
            foreach (Transform ui in UIManager.Instance.root)
            {
                Transform widget = ToolDispose.GetChild(ui, pNames[i]);
                if (widget != null && widget.gameObject.activeSelf)
                {
                    widget.gameObject.SetActive(false);
                    m_HideList.Add(widget.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// A screen became visible: a step waiting for it is shown now.
    /// </summary>
    public void Enter(UIBase pUI)
    {
        m_CurUI = pUI;
        if (m_CurAct != null && m_Target == null && !m_CurAct.hasFinish)
            OnShow(m_CurAct);
    }

    public void Leave(UIBase pUI)
    {
        if (m_CurUI != pUI)
            return;
        m_CurUI = null;
        if (m_Finger != null)
            m_Finger.gameObject.SetActive(false);
    }

    /// <summary>
    /// Finds "UIXxx/a/b": the showing screen UIXxx, then the child a/b.
    /// </summary>
    private Transform FindInUI(string pPath)
    {
        int slash = pPath.IndexOf('/');
        string uiName = slash < 0 ? pPath : pPath.Substring(0, slash);
        UIBase ui = UIManager.Instance.GetUI(uiName);
        if (ui == null || !ui.InShowing())
            return null;
        return slash < 0 ? ui.transform : ui.transform.Find(pPath.Substring(slash + 1));
    }

    private void ClearTarget()
    {
        if (m_Target != null)
            UIEventListener.Get(m_Target).onClick -= OnTargetClick;
        m_Target = null;
    }

    private void OnTargetClick(GameObject go)
    {
        FinishCurAct();
    }

    private void OnMaskClick(GameObject go)
    {
        if (m_CurAct != null && !m_CurAct.isClickEnable)
            FinishCurAct();
    }

    private void FinishCurAct()
    {
        ActUI act = m_CurAct;
        if (act == null)
            return;
        ClearTarget();
        if (act.clickHide)
        {
            m_Finger.gameObject.SetActive(false);
            m_Msg.text = string.Empty;
        }
        m_CurAct = null;
        act.FinishAction();
    }
}
