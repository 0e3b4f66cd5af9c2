using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;


public class NoticeGlobal
{

    public class strStruct
    {
        private string strSrc;
        private string urlLink;
        private string colorValue;
    }
    public static readonly NoticeGlobal Instance = new NoticeGlobal();
    private NoticeGlobal() { }

    public event Action<httpReponceCode> noticeEvent;

    public void Net_get_notice()
    {
        Debug.Log("Start Net_get_notice");
        HttpRequest request = new HttpRequest(0, Notice_callback, HttpRequestType.notice);
        Main.webClient.BeginRequest(request);
    }
    /// <summary>
    /// 游戏开始之前的网络请求
    /// </summary>
    public void Net_Get_Notice_Before_Start_Game()
    {
        Debug.Log("Start Net_Get_Notice_Before_Start_Game");
        HttpRequest request = new HttpRequest(0, Notice_callback_Before_Start_Game, HttpRequestType.notice);
        Main.webClient.BeginRequest(request);
    }



    /// <summary>
    /// 保存网络请求的Json格式 
    /// </summary>
    /// <param name="JsonString"></param>
    public static void SaveJsonString(string JsonString)
    {

        FileInfo tFile = new FileInfo(Application.persistentDataPath + "/JsonData.Json");
        StreamWriter writer = tFile.CreateText();
        writer.Write(JsonString);
        writer.Close();
        writer.Dispose();
    }

    public static void SaveJsonFromTxt()
    {
        string path = System.IO.Path.Combine(UINotice.GetPathOfLocalFileForStreamingAssert() + "/", "TestResolveJsonData.txt");
        Debug.Log("fileAddress=" + path);
        FileInfo tFile = new FileInfo(path);
        StreamReader reader = null;
        string json = string.Empty;

        if (tFile.Exists)
        {
            reader = new StreamReader(path);
            json = reader.ReadToEnd();
            reader.Close();
            reader.Dispose();
            SaveJsonString(json);
        }

    }


    public static List<NoticeGetResponce> ResolveNoticeJsonMsg()
    {
        SaveJsonFromTxt();
        string url = UINotice.GetStreamingAssetForWWW() + "JiSuPiaoYiJsonData.Json";
        WWW www = new WWW(url);
        do
        {
        }
        while (!www.isDone);

        if (www.isDone)
        {
            byte[] bytes = www.bytes;
            int size = bytes.Length;
        }


        string Noticestr = System.Text.Encoding.UTF8.GetString(www.bytes);

        List<NoticeGetResponce> noticeList = new List<NoticeGetResponce>();
        Message<List<NoticeGetResponce>> message = JsonManager.StringToObject<Message<List<NoticeGetResponce>>>(Noticestr);
        noticeList = message.data;
        return noticeList;
    }



    /// <summary>
    /// 解析特殊协议格式
    /// </summary>
    /// <param name="strSrc"></param>
    public void ResolveStr(string strSrc)
    {
        List<strStruct> temp = new List<strStruct>();

        for (int i = 0; i < strSrc.Length; i++)
        {
            if (strSrc[i] == '<')
            {
            }
        }
    }
    public string FindTheStrBetweenTwoString(string strSrc, string strTag0, string strTag1)
    {
        string strResult = null;

        return strResult;
    }



    /// <summary>
    /// 解base64码
    /// </summary>
    /// <param name="base64"></param>
    /// <returns></returns>
    public static string DecodeBase64(Encoding encode, string base64)
    {
        string decode = string.Empty;
        try
        {
            byte[] bytes = Convert.FromBase64String(base64);
            decode = encode.GetString(bytes);
        }
        catch
        {
            decode = base64;
        }
        return decode;
    }

    public static string DecodeBase64(string base64)
    {
        return DecodeBase64(Encoding.UTF8, base64);
    }
    public static string EncodeBase64(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return null;
        }
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        return Convert.ToBase64String(bytes);
    }

    #region DecodeBase64Default Encoding.Default

    public static string DecodeBase64Default(string base64)
    {
        return DecodeBase64(Encoding.Default, base64);
    }

    public static string EncodeBase64Default(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return null;
        }
        byte[] bytes = Encoding.Default.GetBytes(text);
        return Convert.ToBase64String(bytes);
    }
    /// <summary>
    /// 判断一个字符串是否为合法Base64编码
    /// </summary>
    /// <param name="input">需要判断的字符串</param>
    /// <returns></returns>
    public static bool IsBase64Formatted(string input)
    {
        try
        {
            byte[] bytes = Convert.FromBase64String(input);
            return true;
        }
        catch
        {
            return false;
        }
    }

    #endregion





    [Serializable]
    public class Sandwich
    {
        public string name;
        public string bread;
        public float price;
        public List<string> ingredients = new List<string>();
    }



    class Person
    {
        public string Name { get; set; }
        public int Age { get; set; }
    }

    /// <summary>
    /// 解析Json
    /// </summary>
    /// <param name="json"></param>
    /// <returns></returns>
    static List<ContentData> Deserialize(string json)
    {
        ContentData data = JsonManager.StringToObject<ContentData>(json);
        List<ContentData> list = new List<ContentData>();
        list.Add(data);
        return list;
    }

    public bool isTimeToOpenNotice()
    {
        bool noLoading = !(UIChange.loading != null && UIChange.loading.InShowing());

        bool uiMain = UIManager.GetUI<UIMain>(true).enabled;

        bool noGuide = !(StoryManager.hasGuide);

        //////说明是可以存储剧情对话框架
        bool noText = !(StoryManager.InStory);

        bool noStory = !(StoryManager.Instance.IsHaveStoryRunning());
        Debug.Log("0:" + noLoading + ",1:" + uiMain + ",2:" + noGuide + ",3:" + noText + ",4:" + noStory);
        return noLoading && uiMain && noGuide && noText;
    }

    private void DelayTimeToOpenNotice()
    {
        if (isTimeToOpenNotice())
        {
            Main.Instance.isNeedToOpenNotice = false;
            UIManager.GetUI<UIMain>(true).NaviToNotice();
        }
    }


    public List<NoticeGetResponce> ResolveRawData(string dataRaw)
    {
        List<NoticeGetResponce> noticeList = new List<NoticeGetResponce>();

        Message<List<NoticeGetResponceRaw>> message = JsonManager.StringToObject<Message<List<NoticeGetResponceRaw>>>(dataRaw);
        List<NoticeGetResponceRaw> list = message.data;
        for (int i = 0; i < list.Count; i++)
        {
            NoticeGetResponce notice = new NoticeGetResponce();
            notice.id = list[i].id;
            notice.type = list[i].type;
            notice.title = list[i].title;
            notice.content = new List<ContentData>();
            if (!String.IsNullOrEmpty(list[i].content))
            {
                #region 解码JSon格式
#if UNITY_IPHONE
                string resultstr = DecodeBase64(list[i].content);
#else
                string resultstr = DecodeBase64(list[i].content);
#endif
                ContentData[] datas = JsonManager.StringToObjects<ContentData>(resultstr);
                if (datas != null)
                {
                    for (int j = 0; j < datas.Length; j++)
                    {
                        notice.content.Add(datas[j]);
                    }
                }
                #endregion


            }
            notice.picture = list[i].picture;
            notice.url = list[i].url;
            noticeList.Add(notice);
        }
        return noticeList;
    }

    /// <summary>
    /// 获取最新的公告通知
    /// </summary>
    /// <param name="code"></param>
    /// <param name="obj"></param>
    private void Notice_callback_Before_Start_Game(httpReponceCode code, string obj)
    {
        if (code == httpReponceCode.success)
        {
            Debug.Log("get_notice_success");

            NetDataSave netData = Save.GetNetData();
            List<NoticeGetResponce> notices = ResolveRawData(obj);
            bool resultNotice = netData.Add_notice_list(notices, false);
        }
        else
        {
            Debug.Log("get_notice_failed!");
            //无内涵，此处逻辑为做定时处理，只有拉取失败什么都不做
        }
    }

    /// <summary>
    /// 在游戏中更新公告
    /// </summary>
    /// <param name="code"></param>
    /// <param name="obj"></param>
    private void Notice_callback(httpReponceCode code, string obj)
    {

        if (code == httpReponceCode.success)
        {
            NetDataSave netData = Save.GetNetData();
            bool isNotice = netData.Add_notice_list(ResolveRawData(obj));
            Main.Instance.StartLoadNoticePicBatch(false);
            TriggerEvent(httpReponceCode.success);
            //这里是第一步打开的逻辑方式
            if (Main.Instance.isNeedToOpenNotice && isTimeToOpenNotice())
            {
                vp_Timer.In(0.5f, DelayTimeToOpenNotice);
            }
        }
        else
        {
            //无内涵，此处逻辑为做定时处理，只有拉取失败什么都不做
            TriggerEvent(httpReponceCode.error);
        }

    }

    private void TriggerEvent(httpReponceCode code)
    {
        if (noticeEvent != null)
        {
            noticeEvent(code);
        }
    }
}
