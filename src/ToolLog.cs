/*
 * Writes an error log whose message is prefixed with the LogUser value in square brackets.
 */
using UnityEngine;

public class ToolLog
{
    public static void LogError(LogUser pUser, string pMsg)
    {
        Debug.LogError("[" + pUser + "] " + pMsg);
    }
}
