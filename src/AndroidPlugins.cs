/*
 * Bridges in-game purchases to the Android side. DoPay records the pending purchase, pauses the
 * game if asked, and then either hands the code to PayData's carrier billing or calls the
 * activity's Java "Pay" method. Results come back through OnBillingResult, the
 * PaySuccess/PayFailed statics or their Android variants. Each of these funnels into DoFinishPay,
 * which resumes the game, calls the stored PayHandle with the original arguments, saves on success
 * and clears the pending state, so only one purchase is open at a time.
 */
using UnityEngine;
using System;

public class AndroidPlugins : MonoSingleton<AndroidPlugins>
{
    private bool   m_InPaying = false;
    private string m_CurPayCode = null;
    private string m_PayResult = string.Empty;
    private object[] m_Args = null;
    private PayHandle m_PayHandle = null;
    private int    m_CurDis;
    private bool   m_Puase;
    /// <summary>
    /// Current Android activity, fetched in Awake; every Java call here goes through it, so Awake
    /// must have run first.
    /// </summary>
    private AndroidJavaObject m_JarOj = null;
    /// <summary>
    /// When true, DoPay goes through PayData.Billing instead of the activity's Pay method.
    /// </summary>
    public static bool IsYDJD = false;
    public static bool isPaying
    {
        get
        {
            return instance.m_InPaying;
        }
    }

    public string GetApkKey()
    {
        return m_JarOj.Call<string>("GetKeyId");
    }

    public string GetPackeName()
    {
        return m_JarOj.Call<string>("GetPackeName");
    }

    /// <summary>
    /// Unlike PayFailedAndroid, this also shows a failure popup, but only while the UIGame screen
    /// is not showing.
    /// </summary>
    public static void PayFailed(string pFailMsg = "")
    {
        AndroidPlugins.instance.DoFinishPay(false, AndroidPlugins.instance.m_CurPayCode);
        if (!UIManager.GetUI<UIGame>().InShowing())
        {
            InfoPopControl.instance.Pop(MulLan.GetText(1035), pFailMsg);
        }
    }

    public static void PaySuccess(string pSuccessMsg = "")
    {

        AndroidPlugins.instance.DoFinishPay(true, AndroidPlugins.instance.m_CurPayCode);

    }
    void PayFailedAndroid(string pFailMsg = "")
    {
        AndroidPlugins.instance.DoFinishPay(false, AndroidPlugins.instance.m_CurPayCode);

    }

    void PaySuccessAndroid(string pSuccessMsg = "")
    {
        AndroidPlugins.instance.DoFinishPay(true, AndroidPlugins.instance.m_CurPayCode);
    }
    public void StartGame()
    {
        instance.m_JarOj.Call("StartGame");
    }

    public void ExitGame()
    {
        instance.m_JarOj.Call("ExitGame");
    }

    public void ShowExitDlg()
    {
        Debug.Log("ShowExitDlg");
        m_JarOj.Call("ShowExitDlg");
    }

    void Awake()
    {
        // PayData's billing answers come to the object named PayObject.
        gameObject.name = "PayObject";
        var unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        m_JarOj = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
    }

    void Update()
    {

    }
    /// <summary>
    /// Returns false without touching state when the handle or args are null or a purchase is
    /// already open; pArgs[0] must be the pay code string.
    /// </summary>
    public bool DoPay(bool pPuase, PayHandle pPayHandle, params object[] pArgs)
    {
        if (pPayHandle == null || pArgs == null)
        {
            Debug.LogError("PayHandle is none or args is none");
            return false;
        }
        if (m_InPaying)
        {
            Debug.LogWarning("InPaying");
            return false;
        }
        m_Puase = pPuase;
        if (m_Puase)
        {
            Main.Puase(true, true);
        }
        string key = (string)pArgs[0];
        m_CurPayCode = key;
        m_PayHandle = pPayHandle;
        m_Args = pArgs;
        m_InPaying = true;
        long userId = Save.GetNetData().GetMyId();
        StoreItem item = UISellHub.Store.getCurItem();
        // Milliseconds since the Unix epoch, appended as text after the item ID to form an order
        // ID: item ID 12 and stamp 5000 give "125000".
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        long timeStamp = (long)ts.TotalMilliseconds;
        Debug.Log("userId.ToString():" + userId.ToString() + " item.ID:" + item.ID.ToString() + " item.Name:" + MulLan.GetText(item.Name));


        // The carrier path answers later through OnBillingResult.
        if (IsYDJD)
        {
            PayData.Billing(key);
            return true;
        }
        else
        {
            instance.m_JarOj.Call("Pay", userId.ToString(), item.ID.ToString() + timeStamp, MulLan.GetText(item.Name), m_CurPayCode, item.Description, 1, item.Cost);
        }

        return true;
    }

    void DoFinishPay(bool pSucceed, string pPayResult)
    {
        // After a failure the game resumes; after a success it resumes only if UIGame is not
        // showing, which leaves that screen paused.
        if (m_Puase && !pSucceed )
        {
            Main.Puase(false, true);
        }
        else if( m_Puase && !UIManager.GetUI<UIGame>().InShowing())
        {
            Main.Puase(false, true);
        }
        m_InPaying = false;
        // A result code that differs from the pending one counts as a failure even when reported
        // as a success.
        if (!m_CurPayCode.Equals(pPayResult))
        {
            pSucceed = false;
            Debug.LogError("Pay Erro:" + pPayResult);
        }
        m_PayHandle(pSucceed, m_Args);
        if (pSucceed)
        {
            Save.SaveData();
        }
        ClearPayMsg();
    }

    void ClearPayMsg()
    {
        m_Args = null;
        m_PayHandle = null;
        m_InPaying = false;
        m_Puase = false;
    }

    public void OnBillingResult(string result)
    {

        string[] msg = result.Split('|');

        // The second '|'-separated field decides the outcome: "x|1" is a success, and anything
        // else is a failure.
        if ("1" == msg[1])
        {
            DoFinishPay(true, m_CurPayCode);
        }
        else
        {
            DoFinishPay(false, m_CurPayCode);
            InfoPopControl.instance.Pop("支付出错", "支付失败");
        }
    }

}
