// Stand-in helper (no real plug-in): the hidden GameObject whose Update drives the HOTween, vp_Timer and billing stand-ins.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class PluginRunner : MonoBehaviour
{
    static PluginRunner s_Instance;

    readonly List<Func<bool>> m_Ticks = new List<Func<bool>>();

    /// <summary>
    /// Calls tick once a frame, from the runner's next Update, until it returns false. The ticks go
    /// with the runner's GameObject when the scene is cleared.
    /// </summary>
    public static void Add(Func<bool> tick)
    {
        if (s_Instance == null)
        {
            s_Instance = new GameObject("[PluginRunner]").AddComponent<PluginRunner>();
        }
        s_Instance.m_Ticks.Add(tick);
    }

    void Update()
    {
        // A tick may add ticks, which then start next frame. A tick that throws is logged and dropped,
        // as the engine logs a script's exception and goes on.
        Func<bool>[] ticks = m_Ticks.ToArray();
        for (int i = 0; i < ticks.Length; i++)
        {
            bool keep = false;
            try
            {
                keep = ticks[i]();
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
            if (!keep)
            {
                m_Ticks.Remove(ticks[i]);
            }
        }
    }
}
