using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// 剧情管理: builds the steps of a story from the story XML (Resources Story/Story) and the
/// StoryAction table, enters them one by one and moves on as each finishes. A story with a "ui"
/// attribute starts by itself, once, when that screen shows (checked by RefreshCondition).
/// </summary>
public class StoryManager : ManagerBase
{
    private static StoryManager m_Instance;
    public static StoryManager Instance
    {
        get
        {
            if (m_Instance == null)
                m_Instance = new StoryManager();
            return m_Instance;
        }
    }

    private const string StoryXmlPath = "Story/Story";

    /// <summary>
    /// True while a story started by ActiveStory (a story level) runs.
    /// </summary>
    public static bool InStory { get; private set; }

    /// <summary>
    /// True while a tutorial story (one that started by its condition) runs.
    /// </summary>
    public static bool hasGuide
    {
        get { return Instance.IsHaveStoryRunning() && !InStory; }
    }

    private Dictionary<int, XmlNode> m_Stories = new Dictionary<int, XmlNode>();

    private int m_CurStory = 0;
    private List<ActionBase> m_Actions;
    private int m_CurIndex = -1;

    public int curActionIndex
    {
        get { return m_CurIndex; }
    }

    public override void Init()
    {
        base.Init();
        m_Stories.Clear();
        m_CurStory = 0;
        m_Actions = null;
        m_CurIndex = -1;
        InStory = false;

        TextAsset text = Resources.Load(StoryXmlPath) as TextAsset;
        if (text == null)
        {
            Debug.LogError("Story xml not found: " + StoryXmlPath);
            return;
        }
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(text.text);
        foreach (XmlNode node in doc.DocumentElement.SelectNodes("story"))
        {
            m_Stories[XMLManager.GetInt(node, "id", 0)] = node;
        }
    }

    public bool IsHaveStoryRunning()
    {
        return m_CurStory > 0;
    }

    /// <summary>
    /// Plays the story of a story level.
    /// </summary>
    public static void ActiveStory(int pStoryId)
    {
        Instance.Begin(pStoryId, true);
    }

    /// <summary>
    /// Ends step pActionIndex of story pStoryId and enters the next step; a call for any other
    /// step, or one the step refuses (TryFinish), is ignored.
    /// </summary>
    public static void FinishAction(int pStoryId, int pActionIndex, int pValue = 0)
    {
        StoryManager mgr = Instance;
        if (pStoryId != mgr.m_CurStory || pActionIndex != mgr.m_CurIndex)
            return;
        ActionBase act = mgr.m_Actions[pActionIndex];
        if (!act.TryFinish(pValue))
            return;
        act.hasFinish = true;

        // An ActUI step waits its sleep time before the next step comes.
        ActUI ui = act as ActUI;
        if (ui != null && ui.sleepTime > 0)
            TimeManager.AddTimeBack(mgr.NextCallBack, 0, ui.sleepTime, 1);
        else
            mgr.EnterNext();
    }

    /// <summary>
    /// Called every second: a story whose screen is showing starts, unless it has been played.
    /// </summary>
    public static void RefreshCondition()
    {
        StoryManager mgr = Instance;
        if (mgr.IsHaveStoryRunning())
            return;
        foreach (KeyValuePair<int, XmlNode> pair in mgr.m_Stories)
        {
            string uiName = XMLManager.GetStr(pair.Value, "ui");
            if (string.IsNullOrEmpty(uiName) || IsPlayed(pair.Key))
                continue;
            UIBase ui = UIManager.Instance.GetUI(uiName);
            if (ui != null && ui.InShowing())
            {
                mgr.Begin(pair.Key, false);
                return;
            }
        }
    }

    private static bool IsPlayed(int pStoryId)
    {
        return PlayerPrefs.GetInt("Story" + pStoryId) == 1;
    }

    private void Begin(int pStoryId, bool pInStory)
    {
        XmlNode story;
        if (!m_Stories.TryGetValue(pStoryId, out story))
        {
            Debug.LogError("Story not found: " + pStoryId);
            return;
        }
        // A story still running is left without finishing.
        if (IsHaveStoryRunning())
        {
            m_Actions[m_CurIndex].LeaveAction();
            End();
        }

        m_Actions = BuildActions(pStoryId, story);
        m_CurStory = pStoryId;
        m_CurIndex = -1;
        InStory = pInStory;
        ActUI.Clear();
        EnterNext();
    }

    private List<ActionBase> BuildActions(int pStoryId, XmlNode pStory)
    {
        List<ActionBase> list = new List<ActionBase>();
        foreach (XmlNode node in pStory.SelectNodes("action"))
        {
            int index = list.Count;
            ActionType type = (ActionType)Enum.Parse(typeof(ActionType), XMLManager.GetStr(node, "type"));
            int row = XMLManager.GetInt(node, "row", 0);
            StoryAction storyAction = row > 0 ? CsvTable<StoryAction>.GetRow(row) : null;

            ActionBase act = null;
            switch (type)
            {
                case ActionType.ActUI:
                    ActUI ui = new ActUI(pStoryId, index, storyAction, type);
                    ui.openWindow = XMLManager.GetInt(node, "openWindow", 0) == 1;
                    act = ui;
                    break;
                case ActionType.ActUIAni:
                    act = new ActUIAni(pStoryId, index, storyAction, type);
                    break;
                case ActionType.ActUIEnable:
                    act = new ActUIEnable(pStoryId, index, node);
                    break;
                case ActionType.ActUIEven:
                    act = new ActUIEven(pStoryId, index, node);
                    break;
                case ActionType.ActUIHide:
                    act = new ActUIHide(pStoryId, index, node);
                    break;
                case ActionType.ActWaitTDown:
                    act = new ActWaitTDown(pStoryId, index, node);
                    break;
                case ActionType.ActWillOpenUI:
                    act = new ActWillOpenUI(pStoryId, index, node);
                    break;
            }
            // The XML steps don't keep their ids themselves.
            act.Init(pStoryId, index, storyAction, type);
            list.Add(act);
        }
        return list;
    }

    private void NextCallBack(params object[] pArgs)
    {
        EnterNext();
    }

    private void EnterNext()
    {
        m_CurIndex++;
        if (m_CurIndex >= m_Actions.Count)
        {
            End();
            return;
        }
        m_Actions[m_CurIndex].EntryAction();
    }

    private void End()
    {
        int storyId = m_CurStory;
        bool inStory = InStory;
        m_CurStory = 0;
        m_Actions = null;
        m_CurIndex = -1;
        InStory = false;

        PlayerPrefs.SetInt("Story" + storyId, 1);
        Tutorial.instance.OnFinished(storyId);
        ActUI.Clear();
        // Only the story of a story level turned the guide UI on (StoryPlayer.Play).
        if (inStory && UIChange.instance != null)
            UIChange.instance.SetGuideUIActive(false);
        if (inStory && StoryPlayer.instance != null)
            StoryPlayer.instance.End();
    }
}
