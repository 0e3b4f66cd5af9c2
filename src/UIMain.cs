using UnityEngine;

/// <summary>
/// 主界面
/// </summary>
public class UIMain : UIBase
{
    /// <summary>
    /// Opens the notice board over the main screen; a board loaded here registers for the notice refreshes.
    /// </summary>
    public void NaviToNotice()
    {
        bool isNew = UIManager.GetUI<UINotice>() == null;
        UINotice notice = UIManager.GetUI<UINotice>(true);
        if (notice == null)
            return;
        if (isNew)
            notice.RegristerNoticeEvent();
        notice.Show();
        notice.RefreshNoticeBoard();
    }

    /// <summary>
    /// Opens the parts screen (bag and fusion).
    /// </summary>
    public void NaviToPJ()
    {
        UIChange.instance.ChangeTo("PJ");
    }
}
