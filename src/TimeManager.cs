using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Calls a handler after a time in scaled seconds, a number of times; it counts in its own Update,
/// so a timeScale of 0 holds every callback.
/// </summary>
public class TimeManager : MonoBehaviour
{
    private class TimeBackData
    {
        public TimeBackHandle handle;
        public float interval;
        public float nextTime;
        public int count;
        public object[] args;
    }

    private static TimeManager m_Instance;

    private float m_CurTime;
    private List<TimeBackData> m_TimeBackList = new List<TimeBackData>();

    public static TimeManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject go = new GameObject("TimeManager");
                m_Instance = go.AddComponent<TimeManager>();
            }
            return m_Instance;
        }
    }

    public void Init()
    {
        m_CurTime = 0;
        m_TimeBackList.Clear();
    }

    /// <summary>
    /// The first call comes pDelay + pTime seconds from now, the next ones every pTime seconds;
    /// pCount of 0 or less repeats until RemoveTimeBack.
    /// </summary>
    public static void AddTimeBack(TimeBackHandle pHandle, float pDelay, float pTime, int pCount, params object[] pArgs)
    {
        if (pHandle == null)
        {
            return;
        }
        TimeManager mgr = Instance;
        TimeBackData data = new TimeBackData();
        data.handle = pHandle;
        data.interval = pTime;
        data.nextTime = mgr.m_CurTime + pDelay + pTime;
        data.count = pCount;
        data.args = pArgs;
        mgr.m_TimeBackList.Add(data);
    }

    /// <summary>
    /// Removes every waiting call of the handler (same method on the same object).
    /// </summary>
    public static void RemoveTimeBack(TimeBackHandle pHandle)
    {
        if (m_Instance == null || pHandle == null)
        {
            return;
        }
        m_Instance.m_TimeBackList.RemoveAll(one => one.handle == pHandle);
    }

    void Update()
    {
        m_CurTime += Time.deltaTime;

        // Handlers may add or remove time backs, so a copy is walked.
        TimeBackData[] list = m_TimeBackList.ToArray();
        foreach (TimeBackData data in list)
        {
            if (m_CurTime < data.nextTime || !m_TimeBackList.Contains(data))
            {
                continue;
            }
            // The last call is taken out before the handler runs, so the handler may add itself again.
            if (data.count > 0 && --data.count == 0)
            {
                m_TimeBackList.Remove(data);
            }
            else
            {
                data.nextTime += data.interval;
            }
            data.handle(data.args);
        }
    }
}
