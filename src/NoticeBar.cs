/*
 * One row of a notice list. InitBar stores the notice and shows its title and read marker; a press
 * on the button, or MaunalTrigger, sends the notice to the UINotice window by its type, stores it
 * there as curNGR, marks it read unless the call is automatic, and passes this bar's parent to
 * RefreshNoticeBars. The static helpers turn content segments into NGUI markup text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NoticeBar : MonoBehaviour
{
    public UIButton touch_notice_btn;
    public UILabel notice_name_label;
    public UISprite notice_sprite;

    private NoticeGetResponce notice_data;
    private RefleshNoticeScroll reflesh;

    public GameObject GoHaveChosen;
    public GameObject GoHaveNotChosen;
    public GameObject GoHaveRead;

    void Start()
    {
        // onPress also fires on release with isPress false, which the handler ignores, so each tap
        // acts once.
        UIEventListener.Get(touch_notice_btn.gameObject).onPress = (go, isPress) => On_touch_notice_event(go, isPress);
    }

    void Update()
    {
    }

    public void SetHaveChosen()
    {
        GoHaveChosen.SetActive(true);
        GoHaveNotChosen.SetActive(false);
    }

    public void SetHaveNotChosen()
    {
        GoHaveChosen.SetActive(false);
        GoHaveNotChosen.SetActive(true);
    }

    private void SetHaveRead()
    {
        // GoHaveRead is hidden for a read notice and shown for an unread one.
        GoHaveRead.SetActive(false);
    }

    private void SetHaveNotRead()
    {
        GoHaveRead.SetActive(true);
    }

    private void UpdateBarStatus()
    {
        if (notice_data == null)
            return;

        // Status 1 means read; any other value shows the unread marker.
        if (notice_data.status == 1)
            SetHaveRead();
        else
            SetHaveNotRead();
    }

    public void InitBar(NoticeGetResponce data, RefleshNoticeScroll refleshScroll)
    {
        reflesh = refleshScroll;
        notice_data = data;
        notice_name_label.text = data.title;
        UpdateBarStatus();
    }

    private void Init_item_name(NoticeGetResponce data, UILabel detail_label)
    {
    }

    public void MaunalTrigger(GameObject go)
    {
        // The automatic first selection passes isAuto true, so it doesn't mark the notice read.
        On_touch_notice_event(go, true, true);
    }

    private void On_touch_notice_event(GameObject go, bool isPress, bool isAuto = false)
    {
        if (!isPress)
            return;

        // InitBar must run before any press, since notice_data is read here.
        Debug.Log("点击公告:" + notice_data.id);
        // Type 1 is text built from content segments; types 2 and 3 pass the whole notice to
        // UINotice; any other type clears the window.
        if (notice_data.type == 1)
        {
            string text = ResolveStringToText(notice_data.content);
            UIManager.GetUI<UINotice>(true).RefreshText(text, notice_data.title);
        }
        else if (notice_data.type == 2)
        {
            UIManager.GetUI<UINotice>(true).RefreshImageSprite(notice_data);
        }
        else if (notice_data.type == 3)
        {
            UIManager.GetUI<UINotice>(true).RefreshImageSpriteAndButton(notice_data);
        }
        else
        {
            Debug.Log("Error Notice Type!");
            UIManager.GetUI<UINotice>(true).CleanUIShow();
        }

        UIManager.GetUI<UINotice>(true).curNGR = notice_data;
        if (!isAuto)
        {
            // Setting status locally and redrawing hides the unread marker at once.
            Save.GetNetData().Change_notice_status(notice_data.id);
            notice_data.status = 1;
            UpdateBarStatus();
        }
        UIManager.GetUI<UINotice>(true).RefreshNoticeBars(go.transform.parent.gameObject);
    }

    public static string ResolveStringToText(List<ContentData> cdList)
    {
        // Each segment is wrapped in its color, then in a link: str "Hi<br>you", color "#FF0000"
        // and url "u" give "[url=u][u][FF0000]Hi\nyou[FFFFFF][/u][/url]". An empty list gives an
        // empty string.
        string result = string.Empty;
        for (int i = 0; i < cdList.Count; i++)
        {
            string str = ReplaceSomeStr(cdList[i].str);
            if (cdList[i].color != string.Empty)
            {
                // [FFFFFF] switches the NGUI text color back to white after the segment.
                str = ChangeColorCustomizeNgui(cdList[i].color) + str + "[FFFFFF]";
            }
            if (cdList[i].url != string.Empty)
            {
                str = "[url=" + cdList[i].url + "][u]" + str + "[/u][/url]";
            }
            result += str;
        }
        return result;
    }

    public static string ChangeColorCustomizeNgui(string strColor)
    {
        return '[' + strColor.Replace("#", string.Empty) + ']';
    }

    public static string ReplaceSomeStr(string str)
    {
        return str.Replace("<br>", "\n").Replace("<p>", "\n\n");
    }

    private void On_accept_event(GameObject go)
    {
    }

    private string CalculateTime(DateTime dt)
    {
        // Converts dt to Unix seconds in UTC and subtracts it from the parsed
        // HttpUtility.GetTimeStamp(true) value; e.g. a gap of 5400 gives span 1:30:00 and "1小时前",
        // a gap of 90 gives "1分钟前".
        TimeSpan fromEpoch = dt.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        double seconds = fromEpoch.TotalSeconds;
        string result = string.Empty;
        double now = double.Parse(HttpUtility.GetTimeStamp(true));
        double passed = now - seconds;
        TimeSpan span = new TimeSpan(0, 0, (int)passed);
        if (span.Hours > 0 && span.Hours <= 24)
        {
            result = span.Hours + "小时前";
        }
        else if (span.Hours > 24)
        {
            result = "24小时前";
        }
        else if (span.Minutes > 0)
        {
            result = span.Minutes + "分钟前";
        }
        else
        {
            int secs = span.Seconds;
            // A negative seconds part is shown as 60 minus its size, e.g. -5 as 55.
            if (span.Seconds < 0)
            {
                secs = Mathf.Abs(secs);
                secs = 60 - secs;
            }
            result = secs + "秒前";
        }
        return result;
    }
}
