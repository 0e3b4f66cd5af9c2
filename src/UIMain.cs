using UnityEngine;

/// <summary>
/// 主界面
/// </summary>
public class UIMain : UIBase
{
    /// <summary>
    /// Opens the notice board over the main screen.
    /// </summary>
    public void NaviToNotice()
    {
        UINotice notice = UIManager.GetUI<UINotice>(true);
        if (notice == null)
            return;
        notice.Show();
        notice.RefreshNoticeBoard();
    }
}
