using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Events by key: RegisterEvent adds a handler once, TriggerEvent calls every handler of the key in
/// the order they were added, with the arguments as given.
/// </summary>
public class EventManager
{
    public delegate void EventHandle(params object[] pArgs);

    public static readonly EventManager Instance = new EventManager();

    private Dictionary<string, List<EventHandle>> m_EventDict = new Dictionary<string, List<EventHandle>>();

    /// <summary>
    /// Handlers registered before Init, such as the loading screen's, are kept.
    /// </summary>
    public void Init()
    {
        if (m_EventDict == null)
        {
            m_EventDict = new Dictionary<string, List<EventHandle>>();
        }
    }

    public static void RegisterEvent(string pKey, EventHandle pHandle)
    {
        if (pHandle == null)
        {
            return;
        }
        List<EventHandle> list;
        if (!Instance.m_EventDict.TryGetValue(pKey, out list))
        {
            list = new List<EventHandle>();
            Instance.m_EventDict[pKey] = list;
        }
        // A manager that inits again does not get its handler called twice.
        if (!list.Contains(pHandle))
        {
            list.Add(pHandle);
        }
    }

    /// <summary>
    /// pRemove drops the key's handlers after this call, for one-shot events.
    /// </summary>
    public static void TriggerEvent(string pKey, bool pRemove, params object[] pArgs)
    {
        List<EventHandle> list;
        if (!Instance.m_EventDict.TryGetValue(pKey, out list))
        {
            return;
        }
        // A handler may register or remove handlers while the event runs.
        EventHandle[] handles = list.ToArray();
        if (pRemove)
        {
            Instance.m_EventDict.Remove(pKey);
        }
        foreach (EventHandle handle in handles)
        {
            handle(pArgs);
        }
    }
}
