using UnityEngine;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

/// <summary>
/// Stopwatch of the loading steps: each restart logs the time since the last one.
/// </summary>
public class Watch
{
    private static Stopwatch m_Stopwatch = new Stopwatch();

    public static void ReStartWatch()
    {
        if (m_Stopwatch.IsRunning)
        {
            Debug.Log("Watch: " + m_Stopwatch.ElapsedMilliseconds + " ms");
        }
        m_Stopwatch.Reset();
        m_Stopwatch.Start();
    }
}
