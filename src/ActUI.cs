/*
 * Shows a tutorial pointer on a UI element with a message, and opens or switches the tutorial
 * session when the target UI changes. The constructor unpacks the step's UITip array, offsets and
 * sleep time. EntryAction then reports to Tutorial. Two static fields are shared by every ActUI:
 * one records whether a session has begun, the other records which UI root was last shown. Clear
 * resets both so the next ActUI starts a fresh session.
 */
using UnityEngine;

public class ActUI : ActionBase
{
    public int UIId { get; private set; }
    public string msg { get; private set; }
    public int rotation { get; private set; }
    public bool isClickEnable { get; private set; }
    public bool clickHide { get; private set; }
    public bool isFocusEffectVisible { get; private set; }
    /// <summary>
    /// Public and not set by the constructor, so it stays false unless set from outside; when true,
    /// EntryAction first jumps to the UIId window.
    /// </summary>
    public bool openWindow;
    public Vector2 offset { get; private set; }
    public Vector2 msgOffset { get; private set; }
    public float sleepTime { get; private set; } //action end sleep time
    private static bool m_HasBegin;
    private static string m_LastUI = string.Empty;

    public static void Clear()
    {
        m_HasBegin = false;
        m_LastUI = string.Empty;
    }

    public ActUI(int pStoryId, int pIndex, StoryAction pStoryAction, ActionType pActionType)
    {
        Init(pStoryId, pIndex, pStoryAction, pActionType);

        // UITip layout: 0 UI id, 1 message key, 2 rotation, 3 clickable flag, 4 hide-on-click
        // flag, optional 5 focus-effect flag; any nonzero flag counts as true.
        this.UIId = pStoryAction.UITip[0];
        this.msg = ToolDispose.GetLangMsg(pStoryAction.UITip[1]);
        this.rotation = pStoryAction.UITip[2];
        this.isClickEnable = pStoryAction.UITip[3] == 0 ? false : true;
        this.clickHide = pStoryAction.UITip[4] == 0 ? false : true;
        isFocusEffectVisible = true;
        // A five-entry array leaves the focus effect visible.
        if (pStoryAction.UITip.Length >= 6)
        {
            isFocusEffectVisible = pStoryAction.UITip[5] == 0 ? false : true;
        }

        this.offset = pStoryAction.UIOffset;
        this.msgOffset = pStoryAction.MsgOffset;
        this.sleepTime = pStoryAction.SleepTime;
    }

    public override void EntryAction()
    {
        base.EntryAction();

        if (openWindow)
        {
            UIChange.instance.JumpTo(UIId);
        }
        string uiPath = CsvTable<StoryUI>.GetRow(UIId).UIPath;
        // Keeps only the part before the first '/', so 'Main/Bag/Btn' becomes 'Main'; this root
        // decides whether the session changes.
        uiPath = uiPath.Substring(0, uiPath.IndexOf("/"));
        // The first ActUI after Clear begins with an empty path. Later ones finish and restart
        // only when the root differs from m_LastUI, so consecutive steps in one root share a
        // session.
        if (!m_HasBegin)
        {
            m_HasBegin = true;
            Tutorial.instance.OnBegin(storyId, m_StoryAction.UITip[0], string.Empty);
        }
        else
        {
            if (!m_LastUI.Equals(uiPath))
            {
                Tutorial.instance.OnFinished(storyId);
                Tutorial.instance.OnBegin(storyId, m_StoryAction.UITip[0], uiPath);
            }
        }
        m_LastUI = uiPath;
        Tutorial.instance.OnShow(this);
    }

    public override void OnLeaveAction()
    {
        if (GKManager.Instance.m_isJustIntoGK)
            Tutorial.instance.EnableUI(true);
    }
}
