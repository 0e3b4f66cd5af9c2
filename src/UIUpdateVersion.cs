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
        // 关掉可选更新: 同 UpdateManager 没有更新时一样接着加载
        UIEventListener.Get(btnClose).onClick = (go) =>
        {
            Hide();
            LoadProgress.AddProgress(1f, 0.1f);
        };
    }

    public override void OnShow()
    {
        base.OnShow();
        lbInfo.text = UpdateManager.instance.m_VersionInfo;
        btnClose.SetActive(!UpdateManager.instance.m_isForceUpdate);
    }
}
