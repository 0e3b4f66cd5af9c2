// Stand-in for the DataEye analytics SDK: DCAccount, the player's account as DataEye knows it.
using UnityEngine;

public class DCAccount
{
    /// <summary>
    /// The device's id, the same on every run.
    /// </summary>
    public static string getAccountId()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }
}
