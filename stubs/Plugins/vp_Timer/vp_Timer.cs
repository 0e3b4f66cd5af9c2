// Stand-in for vp_Timer (the UFPS timer utility): calls a method back after a delay in scaled time.
using UnityEngine;

public class vp_Timer
{
    public delegate void Callback();

    /// <summary>
    /// Calls callback once delay seconds of scaled time have passed (a paused game doesn't count).
    /// </summary>
    public static void In(float delay, Callback callback)
    {
        float left = delay;
        PluginRunner.Add(() =>
        {
            left -= Time.deltaTime;
            if (left > 0f)
            {
                return true;
            }
            callback();
            return false;
        });
    }
}
