/*
 * Makes a new object carrying an AnimTimer; the caller then starts it.
 */
using UnityEngine;

public class AnimTimerMgr
{
    public static GameObject CreateTimer()
    {
        GameObject go = new GameObject("AnimTimer");
        go.AddComponent<AnimTimer>();
        return go;
    }
}
