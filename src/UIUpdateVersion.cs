using UnityEngine;

/// <summary>
/// 版本更新提示: the text of UpdateManager, a button to the app url, and a close button unless
/// the update is forced.
/// </summary>
public class UIUpdateVersion : UIBase
{
    public UILabel lbInfo;
    public GameObject btnUpdate;
    public GameObject btnClose;

    public override void OnLoad()
    {
        base.OnLoad();
        UIEventListener.Get(btnUpdate).onClick = (go) => Application.OpenURL(UpdateManager.instance.m_AppUrl);
        UIEventListener.Get(btnClose).onClick = (go) => Hide();
    }

    public override void OnShow()
    {
        base.OnShow();
        lbInfo.text = UpdateManager.instance.m_VersionInfo;
        btnClose.SetActive(!UpdateManager.instance.m_isForceUpdate);
    }
}
