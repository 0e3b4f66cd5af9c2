using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads the screens from their prefabs under Resources (UINew/Xxx/UIXxx) as children of one UI
/// root, and keeps each loaded screen by its name.
/// </summary>
public class UIManager
{
    public static readonly UIManager Instance = new UIManager();

    /// <summary>
    /// Screens loaded while the game starts, after the managers are ready.
    /// </summary>
    private static readonly string[] m_AllUI = new string[]
    {
        "UINew/Main/UIMain",
        "UINew/Map/UIMap",
        "UINew/Ready/UIReady",
        "UINew/Game/UIGame",
        "UINew/Guide/UIGuide",
        "UINew/Dialogue/UIDialogue",
    };

    private GameObject m_UIRoot;
    private Dictionary<string, UIBase> m_UIDic = new Dictionary<string, UIBase>();

    public Transform root
    {
        get { return m_UIRoot.transform; }
    }

    public void Init()
    {
        if (m_UIRoot == null)
        {
            m_UIRoot = new GameObject("UI Root", typeof(Camera), typeof(UICamera));
        }
        m_UIDic.Clear();
    }

    /// <summary>
    /// A screen named UIXxx lives in UINew/Xxx/UIXxx.
    /// </summary>
    public static string GetUIPath(string pUIName)
    {
        string folder = pUIName.StartsWith("UI") ? pUIName.Substring(2) : pUIName;
        return "UINew/" + folder + "/" + pUIName;
    }

    /// <summary>
    /// Instantiates the prefab under the UI root. A screen (UIBase on the root) starts hidden and
    /// gets OnLoad once; loading an already loaded screen returns it again.
    /// </summary>
    public GameObject DoLoadUI(string pPath)
    {
        if (m_UIRoot == null)
            Init();

        string name = pPath.Substring(pPath.LastIndexOf('/') + 1);
        UIBase loaded;
        if (m_UIDic.TryGetValue(name, out loaded) && loaded)
            return loaded.gameObject;

        GameObject prefab = Resources.Load(pPath) as GameObject;
        if (prefab == null)
        {
            Debug.LogError("UI not found: " + pPath);
            return null;
        }

        GameObject go = Object.Instantiate(prefab);
        go.name = name;
        go.transform.parent = m_UIRoot.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;

        UIBase ui = go.GetComponent<UIBase>();
        if (ui != null)
        {
            if (go.activeSelf)
                go.SetActive(false);
            m_UIDic[name] = ui;
            ui.OnLoad();
        }
        return go;
    }

    public static T GetUI<T>(bool pCreate = false) where T : UIBase
    {
        return Instance.GetUI(typeof(T).Name, pCreate) as T;
    }

    public UIBase GetUI(string pUIName, bool pCreate = false)
    {
        UIBase ui;
        if (m_UIDic.TryGetValue(pUIName, out ui) && ui)
            return ui;
        if (!pCreate)
            return null;

        GameObject go = DoLoadUI(GetUIPath(pUIName));
        return go == null ? null : go.GetComponent<UIBase>();
    }

    /// <summary>
    /// Loads every screen of the start list, then hands over to Main.FinisLoadUI.
    /// </summary>
    public void StartLoadAllUI()
    {
        for (int i = 0; i < m_AllUI.Length; i++)
        {
            DoLoadUI(m_AllUI[i]);
        }
        Main.FinisLoadUI(false);
    }
}
