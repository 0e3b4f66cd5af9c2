/*
 * Creates a GameObject carrying an idle Timer, which waits until StartTimer is called on it.
 */
using UnityEngine;

public class TimerManager
{
    public static GameObject CreateTimer()
    {
        GameObject go = new GameObject("Timer");
        go.AddComponent<Timer>();
        return go;
    }
}
