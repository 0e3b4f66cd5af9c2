using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows an icon for each running buff with its remaining time, and removes it when it runs out.
/// </summary>
public class BuffHintPresent : MonoSingleton<BuffHintPresent>
{
    private Dictionary<int, UILabel> m_Hints = new Dictionary<int, UILabel>();
    private Dictionary<int, float> m_Remain = new Dictionary<int, float>();

    /// <summary>
    /// pPassTime is the part of pTime already gone.
    /// </summary>
    public void Show(int pBuffId, float pTime, float pPassTime)
    {
        UILabel lb;
        if (!m_Hints.TryGetValue(pBuffId, out lb) || !lb)
        {
            GameObject go = new GameObject("BuffHint_" + pBuffId);
            go.transform.parent = transform;
            lb = go.AddComponent<UILabel>();
            m_Hints[pBuffId] = lb;
        }
        m_Remain[pBuffId] = pTime - pPassTime;
        lb.text = ((int)System.Math.Ceiling(m_Remain[pBuffId])).ToString();
    }

    void Update()
    {
        List<int> ids = new List<int>(m_Remain.Keys);
        for (int i = 0; i < ids.Count; i++)
        {
            int id = ids[i];
            float remain = m_Remain[id] - Time.deltaTime;
            UILabel lb = m_Hints[id];
            if (remain <= 0)
            {
                m_Remain.Remove(id);
                m_Hints.Remove(id);
                if (lb)
                    Destroy(lb.gameObject);
            }
            else
            {
                m_Remain[id] = remain;
                if (lb)
                    lb.text = ((int)System.Math.Ceiling(remain)).ToString();
            }
        }
    }
}
