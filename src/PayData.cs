/*
 * Maps in-game pay codes to carrier billing codes from the BillingCode CSV table and starts
 * carrier billing; the result returns to AndroidPlugins.OnBillingResult on the PayObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class PayConst
{
    public const string EventTest = "EventTest";
}



public class PayData : ManagerBase
{
    public static readonly PayData Instance = new PayData();
    //-key code-
    private Dictionary<string, BillingCode> m_PayCodeDict;

    /// <summary>
    /// Unknown codes come back unchanged, and so does any code when IsYDJD is false.
    /// </summary>
    public static string GetPayCode(string pCode)
    {
        BillingCode billCode = null;
        Instance.m_PayCodeDict.TryGetValue(pCode, out billCode);
        if (billCode == null)
        {
            return pCode;
        }
        if (AndroidPlugins.IsYDJD)
        {
            return billCode.JD_CODE;
        }
        return pCode;
    }

    /// <summary>
    /// Must run before GetPayCode; when CODE repeats, the last row wins.
    /// </summary>
    public override void Init()
    {
        base.Init();
        m_PayCodeDict = new Dictionary<string, BillingCode>();
        foreach (var item in CsvTable<BillingCode>.GetTable().Values)
        {
            m_PayCodeDict[item.CODE] = item;
        }
    }

    public static void Billing(string pCode)
    {
        pCode = GetPayCode(pCode);
        // A code that is already activated starts no billing.
        if (!CmBillingAndroid.Instance.GetActivateFlag(pCode))
        {
            CmBillingAndroid.Instance.DoBilling(true, true, pCode,
              string.Empty,
              "PayObject", "OnBillingResult");
        }
    }
}
