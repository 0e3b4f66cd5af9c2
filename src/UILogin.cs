using System;
using UnityEngine;

public class UILogin : UIBase
{
    //今天的签到奖励是否可领
    public static bool canSign;

    /// <summary>
    /// The reward can be taken once a day: the day of the last sign-in is kept in PlayerPrefs
    /// "SignDay" as yyyyMMdd.
    /// </summary>
    public static void RefreshSignRewardStatus()
    {
        int today = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
        canSign = PlayerPrefs.GetInt("SignDay") != today;
    }
}
