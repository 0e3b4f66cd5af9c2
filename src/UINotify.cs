using UnityEngine;

/// <summary>
/// A short message that hides itself after showTime seconds.
/// </summary>
public class UINotify : UIBase
{
    public UILabel lbMsg;
    public float showTime = 2f;

    public static void Show(string pMsg)
    {
        UINotify ui = UIManager.GetUI<UINotify>(true);
        if (ui == null)
            return;
        ui.lbMsg.text = pMsg;
        ui.Show();
        ui.CancelInvoke("AutoHide");
        ui.Invoke("AutoHide", ui.showTime);
    }

    private void AutoHide()
    {
        Hide();
    }
}
