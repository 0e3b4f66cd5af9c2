/*
 * Adds a Test component to the main camera; ResetCameraRect does nothing.
 */
using UnityEngine;

public class MainDispose
{
    public static void AddTestScript()
    {
        GameObject testMainObj = Camera.main.gameObject;
        testMainObj.AddComponent<Test>();
    }

    public static void ResetCameraRect()
    {
    }

}
