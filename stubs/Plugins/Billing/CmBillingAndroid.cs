// Stand-in for CmBillingAndroid (China Mobile billing SDK for Android): answers each billing as unpaid unless a test set it paid.
using UnityEngine;

public class CmBillingAndroid
{
    public static readonly CmBillingAndroid Instance = new CmBillingAndroid();

    /// <summary>
    /// Only a test may set this: while true, billings are answered paid. False (unpaid) by default.
    /// </summary>
    public static bool AnswerPaid { get; set; }

    /// <summary>
    /// Whether the item was bought for good before; no purchase is ever kept here.
    /// </summary>
    public bool GetActivateFlag(string billingIndex)
    {
        return false;
    }

    /// <summary>
    /// Asks to pay billingIndex; the next frame the answer "billingIndex|1" (paid) or
    /// "billingIndex|2" (failed) is sent as the message callbackMethod to the GameObject named
    /// callbackObject, as the SDK sends it.
    /// </summary>
    public void DoBilling(bool useSms, bool isRepeated, string billingIndex, string cpParam, string callbackObject, string callbackMethod)
    {
        Debug.Log("CmBillingAndroid.DoBilling " + billingIndex);
        string answer = billingIndex + "|" + (AnswerPaid ? "1" : "2");
        PluginRunner.Add(() =>
        {
            GameObject receiver = GameObject.Find(callbackObject);
            if (receiver != null)
            {
                receiver.SendMessage(callbackMethod, answer);
            }
            else
            {
                Debug.LogWarning("CmBillingAndroid: no GameObject " + callbackObject);
            }
            return false;
        });
    }
}
