/*
 * Runs a fusion attempt. It looks up the option for the input color, rolls success with a chance
 * that grows after each failure, and always picks a random piece of the next color, clamped to the
 * highest one. On success that piece goes into the bag; on failure the option's money bonus is
 * paid instead.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class RongHeOption
{
    public int color;
    public float successP;
    public float failImprove;
    public int failType;
    public int failBonus;
 
    public int costType;
    public int cost;

    /// <summary>
    /// realP is runtime state and is left out of the JSON.
    /// </summary>
    [JsonIgnore]
    public float realP { get; private set; }

    public bool IsSuccess()
    {
        // A realP of 0 means "start over", so the first roll uses successP.
        if (realP <= 0)
        {
            realP = successP;
        }
        // Example: with successP 0.3 and failImprove 0.1, two failures raise the chance to 0.4 and
        // then 0.5, and a success resets it for the next attempt.
        bool suc = Random.value <= realP;

        if (!suc)
        {
            realP += failImprove;
        }
        else
        {
            realP = 0;
        }
        return suc;
    }
}

public class RongHeControl
{
    List<RongHeOption> options;

    public RongHeControl()
    {
        string json = Config.RongHeJson;
        options = new List<RongHeOption>();
        options.AddRange(JsonManager.StringToObjects<RongHeOption>(json));
    }

    /// <summary>
    /// res赋值，成功率，失败收益
    /// </summary>
    public RongHeOption option { get; private set; }
    public bool BeginRongHe(int color, out int pjID)
    {
        // List.Find returns null when no option has this color.
        option = GetOption(color);

        bool isSuccess = option.IsSuccess();

        color++;
        var colors = PJGlobal.instance.colors;
        // Fusing the top color, 5, gives 6, which is clamped back to 5.
        color = Mathf.Clamp(color, colors[0], colors[colors.Length - 1]); 
        // The piece is rolled even on failure, but it is only added to the bag when the attempt
        // succeeds.
        pjID = PJGlobal.instance.GetRandPjBy(color).ID;

        if (!isSuccess)
        {
            Save.GetPackData().Earn((MoneyType)option.failType, option.failBonus);
            Main.GainCurrentAndCoin ("融合失败返现",(MoneyType)option.failType, option.failBonus);
        }
        else
        {
            Save.GetPeiJianData().InBag(pjID, 1);
        }

        return isSuccess;
    }

    public RongHeOption GetOption(int color)
    {
        return options.Find(one => one.color == color);
    }
}
