using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the copies of a prefab made under a root: OnDisable hides them all for reuse instead of
/// destroying them, and Generate hands a hidden one back before making a new copy.
/// </summary>
public class PersistPool<T> where T : Component
{
    private GameObject m_Prefab;
    private GameObject m_Root;
    private List<T> m_Used = new List<T>();
    private List<T> m_Free = new List<T>();

    public PersistPool(GameObject pPrefab, GameObject pRoot)
    {
        m_Prefab = pPrefab;
        m_Root = pRoot;
    }

    public T Generate(bool pActive = true)
    {
        T item;
        if (m_Free.Count > 0)
        {
            item = m_Free[m_Free.Count - 1];
            m_Free.RemoveAt(m_Free.Count - 1);
        }
        else
        {
            GameObject go = NGUITools.AddChild(m_Root, m_Prefab);
            item = go.GetComponent<T>();
        }
        item.gameObject.SetActive(pActive);
        m_Used.Add(item);
        return item;
    }

    public void OnDisable()
    {
        for (int i = 0; i < m_Used.Count; i++)
        {
            if (m_Used[i])
            {
                m_Used[i].gameObject.SetActive(false);
                m_Free.Add(m_Used[i]);
            }
        }
        m_Used.Clear();
    }
}
