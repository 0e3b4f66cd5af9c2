/*
 * Builds the notice board. The saved notice list is turned into pooled bar objects in a grid, and
 * the first bar is clicked automatically so its content shows. The content area is then switched
 * between three modes: text with a title, an image, or an image with a button. The button opens
 * the URL of curNGR. pool and prefab must be resolved by RefreshNoticeBoard or Notice_callBack
 * before bars are built; Update lays the grid out again every frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PathologicalGames;

public class UINotice : UIBase
{
    public UIGrid table;
    public UIScrollView scroll;
    private bool is_update_scroll;
    SpawnPool pool;
    Transform prefab;
    public UITexture ShowImgTexture;
    private UIAtlas m_uiAtlas;
    public UILabel ShowTextLabel;
    public UILabel ShowTextLabelTitle;
    public GameObject GoButton;
	public string poolName = string.Empty;
	public string prefabName = "prefab";

	/// <summary>
	/// Scroll view position and panel clip offset applied by Reflesh when there are 4 or fewer
	/// notices.
	/// </summary>
	public Vector3 v3 = new Vector3(414, 135, 0);
	public Vector2 v2 = new Vector2(-414, -85);



	/// <summary>
	/// Tracks spawned bars so they can be despawned and marked chosen or unchosen.
	/// </summary>
	private List<GameObject> items_list = new List<GameObject>();

    /// <summary>
    /// Starts as an empty object, so the Go button works without a null check until a notice with a
    /// URL is assigned.
    /// </summary>
    public NoticeGetResponce curNGR = new NoticeGetResponce();
    void Start()
    {
        // Assignment with = replaces any click handler already on the button.
        UIEventListener.Get(GoButton.gameObject).onClick = On_Click_Go_Button_Event;
    }

	void Update()
	{
		table.Reposition();
	}
	/// <summary>
	/// 公告
	/// </summary>
	public void RegristerNoticeEvent()
	{
		NoticeGlobal.Instance.noticeEvent += Notice_callBack;
	}

	/// <summary>
	/// Passed to each bar as its callback; it resets the scroll placement when the list is short
	/// enough to fit.
	/// </summary>
	public void Reflesh()
	{
		List<NoticeGetResponce> net_list = Save.GetNetData().Get_notice_list();
		if (net_list.Count <= 4) {
			scroll.transform.localPosition = v3;
			scroll.GetComponent<UIPanel>().clipOffset = v2;
		}
	}

	/// <summary>
	/// 回收生成的条（放回对象池）
	/// </summary>
	void Destroy_items(){
		for (int i = 0; i < items_list.Count; i++) {
			pool.Despawn(items_list[i].transform);
		}
		items_list.Clear ();
	}
	/// <summary>
	/// 生成通知条
	/// </summary>
	/// <param name="notice_list">Notice list.</param>
	void Init_item(List<NoticeGetResponce> notice_list){
		// Earlier bars go back to the pool first, so repeated builds do not add up.
		Destroy_items();
		GameObject firstBar = null;
        // Built from the last entry down, so the bar for the last notice is spawned and listed
        // first. With 3 notices the order is 2, 1, 0 and firstBar is notice 2.
        for (int i = notice_list.Count -1; i >= 0; i--) {
			
            Transform trans = pool.Spawn(prefab);
            GameObject obj = trans.gameObject;
            // Setting transform.parent keeps the world position, so local scale and position are
            // reset afterwards.
            obj.transform.parent = table.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
			items_list.Add (obj);
			obj.GetComponent<NoticeBar>().InitBar(notice_list[i],Reflesh);
            if (i == notice_list.Count -1)
            {
                firstBar = obj;
            }
        }
            // The grid is laid out before the automatic click, so the chosen bar is already in
            // place.
            table.Reposition();
        if (firstBar)
        {
            // Simulates a click on the first bar's "NoticeTitle" child so its notice is selected
            // and shown.
            firstBar.GetComponent<NoticeBar>().MaunalTrigger(firstBar.transform.FindChild("NoticeTitle").gameObject);
        }

		// With no notices, nothing is selected, so the content area is cleared.
		if(notice_list.Count == 0)//有的公告内容为空
		{
			CleanUIShow();
		}
	}

    /// <summary>
    /// Compares GameObjects by reference: the clicked bar is marked chosen and every other bar
    /// unchosen.
    /// </summary>
    public void RefreshNoticeBars(GameObject go)
    {
        
        for (int i = 0; i < items_list.Count; i++)
        {
            if (go == items_list[i])
            {
                items_list[i].GetComponent<NoticeBar>().SetHaveChosen();
            }
            else
            {
                items_list[i].GetComponent<NoticeBar>().SetHaveNotChosen();
            }
        }
    }


    public void RefreshText(string txtStr ,string titleStr)
    {
        GoButton.SetActive(false);
        ShowTextLabel.enabled = true;
        ShowTextLabel.text = txtStr;

        ShowTextLabelTitle.enabled = true;
        ShowTextLabelTitle.text = titleStr;

        ShowImgTexture.enabled = false;
    }
    /// <summary>
    /// The texture stays hidden until ImageLoad enables it from the cache or hands it to the
    /// loader.
    /// </summary>
    public void RefreshImageSprite(NoticeGetResponce ngr)
    {
        GoButton.SetActive(false);
        ShowTextLabel.enabled = false;
        ShowTextLabelTitle.enabled = false;
        ShowImgTexture.enabled = false;
        ImageLoad(ngr);

    }

    public void CleanUIShow()
    {
        GoButton.SetActive(false);
        ShowTextLabel.enabled = false;
        ShowTextLabelTitle.enabled = false;
        ShowImgTexture.enabled = false;
    }

    public void RefreshImageSpriteAndButton(NoticeGetResponce ngr)
    {
        ShowTextLabel.enabled = false;
        ShowTextLabelTitle.enabled = false;
        ShowImgTexture.enabled = false;
        ImageLoad(ngr);
        GoButton.SetActive(true);
    }

    void On_Click_Go_Button_Event(GameObject go)
    {
        if (curNGR == null) return;
        if (!string.IsNullOrEmpty(curNGR.url)) Application.OpenURL(curNGR.url);
    }
    /// <summary>
    /// Images are cached in Main.Instance.NoticeImgDic under "NoticeImg" + id + ".png"; for id 7
    /// the key is "NoticeImg7.png".
    /// </summary>
    public void ImageLoad(NoticeGetResponce ngr)
    {
        if (ngr == null) return;
        String local_path_IMG = "NoticeImg" + ngr.id + ".png";
        if (string.IsNullOrEmpty(local_path_IMG)) return;
        if (!Main.Instance.NoticeImgDic.ContainsKey(local_path_IMG))
        {
            // On a cache miss the target texture is handed to Main's loader, which fills it.
            Main.Instance.LoadLocalImgInNoticeUi(ngr, ShowImgTexture);
        }
        else
        {
            ShowImgTexture.enabled = true;
            ShowImgTexture.mainTexture = Main.Instance.NoticeImgDic[local_path_IMG];
        }
    }
    public static string GetPathOfLocalFileForWWW()
    {
        string path = "file://" + Application.persistentDataPath;
        path += "/";
        return path;
    }
    public static string GetPathOfLocalFileForRealPath()
    {
        string path = Application.persistentDataPath;
        path += "/";
        return path;
    }

    public static string GetStreamingAssetForWWW()
    {
        // Android-style URL into the assets folder inside the application archive.
        return "jar:file://" + Application.dataPath + "!/assets/";
    }

    public static string GetPathOfLocalFileForStreamingAssert()
    {
        return Application.dataPath + "!/assets/";
    }

    /// <summary>
    /// 界面加载调用
    /// </summary>
    public void InitItem()
    {
        Init_item(Save.GetNetData().Get_notice_list());
    }

    public void RefreshNoticeBoard()
    {
        NetDataSave net_data = Save.GetNetData();
        pool = PoolManager.Pools[poolName];
        prefab = pool.prefabs[prefabName];

        InitItem();
    }

    /// <summary>
    /// Success and failure both rebuild the bars from whatever list is currently saved.
    /// </summary>
    void Notice_callBack(httpReponceCode code)
    {
        if (code == httpReponceCode.success)
        {
			Debug.Log ("更新邮件");
            NetDataSave net_data = Save.GetNetData();
                
            pool = PoolManager.Pools[poolName];
            prefab = pool.prefabs[prefabName];
			InitItem();
        }
        else
        {
			Debug.Log ("更新邮件失败");
            NetDataSave net_data = Save.GetNetData();

            pool = PoolManager.Pools[poolName];
            prefab = pool.prefabs[prefabName];
            InitItem();
        }
    }

    /// <summary>
    /// Enter and Leave calls pair up with the panel's enable and disable.
    /// </summary>
    void OnEnable()
    {

        Tutorial.instance.Enter(this);

    }
    void OnDisable()
    {
        Tutorial.instance.Leave(this);

    }

	/// <summary>
	/// On success the read notices are cleared from the saved net data.
	/// </summary>
	private void Notice_send_callback(httpReponceCode code, string obj){
		if (code == httpReponceCode.success)
		{
			Debug.Log("Mail_send_callback_success:");
			Save.GetNetData ().Clear_read_notice();
		}
		else
		{
			Debug.Log("Mail_send_callback_fail:");
		}
	}


}
