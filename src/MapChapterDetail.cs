using UnityEngine;
using System;

/// <summary>
/// The levels of the chapter shown on the world map. Load takes effect on the next frame and then
/// raises loaded; a tap on a level raises selectLevel.
/// </summary>
public class MapChapterDetail : MonoBehaviour
{
    public MapLevelBase[] nodes;
    public MapScroll scroll;
    public float spacing = 150;

    public event Action<MapLevelBase> selectLevel;
    public event Action loaded;

    /// <summary>
    /// Level whose unlock effect plays after the next load.
    /// </summary>
    public int unlockID = 0;
    /// <summary>
    /// Makes the next Load reload even the chapter already shown.
    /// </summary>
    public bool isForceReflesh = false;

    private int m_Chapter = 0;
    private int m_Loading = 0;

    /// <summary>
    /// The node of level pId in the loaded chapter, null when it isn't there.
    /// </summary>
    public MapLevelBase this[int pId]
    {
        get
        {
            for (int i = 0; i < nodes.Length; i++)
            {
                if (nodes[i].gameObject.activeSelf && nodes[i].id == pId)
                    return nodes[i];
            }
            return null;
        }
    }

    /// <summary>
    /// Returns false, with no loaded event, when the chapter is already shown and no reload is
    /// asked.
    /// </summary>
    public bool Load(int pChapter)
    {
        if (pChapter == m_Chapter && !isForceReflesh)
            return false;
        m_Loading = pChapter;
        return true;
    }

    void Update()
    {
        if (m_Loading > 0)
        {
            int chapter = m_Loading;
            m_Loading = 0;
            DoLoad(chapter);
        }
    }

    private void DoLoad(int pChapter)
    {
        isForceReflesh = false;
        m_Chapter = pChapter;
        MapChapter chapter = ChapterManager.Instance.chapters[pChapter];
        for (int i = 0; i < nodes.Length; i++)
        {
            MapLevelBase node = nodes[i];
            bool used = i < chapter.gkCount;
            node.gameObject.SetActive(used);
            if (!used)
                continue;
            node.Load(chapter[i]);
            node.Selected(false);
            node.transform.localPosition = new Vector3(i * spacing, 0, 0);
            UIEventListener.Get(node.gameObject).onClick = OnLevelClick;
        }

        if (scroll != null)
            scroll.OnChangeChapter();
        if (loaded != null)
            loaded();
    }

    private void OnLevelClick(GameObject go)
    {
        MapLevelBase node = go.GetComponent<MapLevelBase>();
        if (node != null && selectLevel != null)
            selectLevel(node);
    }

    public void Reflesh()
    {
        for (int i = 0; i < nodes.Length; i++)
        {
            if (nodes[i].gameObject.activeSelf)
                nodes[i].Reflesh();
        }
    }

    public void PlayUnlockEffect()
    {
        if (unlockID <= 0)
            return;
        MapLevelBase node = this[unlockID];
        unlockID = 0;
        if (node != null)
            node.PlayUnlock();
    }
}
