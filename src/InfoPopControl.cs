using UnityEngine;

/// <summary>
/// 信息弹框: keeps the title and message it was last asked to show.
/// </summary>
public class InfoPopControl : MonoSingleton<InfoPopControl>
{
    public string title;
    public string msg;
    public bool isShowing;

    public void Pop(string pTitle, string pMsg)
    {
        title = pTitle;
        msg = pMsg;
        isShowing = true;
        Debug.Log("InfoPop:" + pTitle + " " + pMsg);
    }
}
