/*
 * Drives start-up, shutdown and pause for the game and wraps analytics reporting. Awake starts the
 * DCAgent analytics SDK and reads the account id. Start stores the singleton, builds the UI and
 * loading screen and calls MainAsset.LoadMainAsset, whose chain of callbacks comes back to
 * LoadNoticePicData here. Notice images are then fetched one by one and cached both as PNG files
 * and in NoticeImgDic; at full progress StartGame runs after a 0.7 s delay, initialising config
 * and managers and starting a once-a-second StoryCheck. Static helpers turn scores into stage
 * buckets, send one-time level-cleared events and report currency gains and losses.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

public class Main : MonoBehaviour
{
    /// <summary>
    /// Chooses which thresholds GetScoreStage uses and which event names TriggerEventByStage sends;
    /// NoneSection matches neither switch, so it yields stage -1 and sends no event.
    /// </summary>
    public enum SectionType
    {
        NoneSection,
        UnlimitSection,
        RaceSection,
    }

    public enum VSoftware
    {
        SpeedDrift,
        DriftTogether,
    }

    public VSoftware platformMain = VSoftware.DriftTogether;

    public const bool isTakeOnNet = false;//是否联网
    //金钱消费
    public const string CostByBuyingCar = "车辆购买";
    public const string CostByStrengtheningCar = "车辆强化";
    public const string CostByStrengtheningWeapon = "武器强化";
    public const string CostByJinjieCar = "车辆进阶";
    public const string CostByTakingbackMoneyInTutorial = "引导收回";
    public const string CostByBuyingNitrogen = "氮气购买";
    public const string CostByUsingLottery = "抽奖";
    public const string CostByRevivingInAvoidRace = "躲避赛复活";
    public const string CostByRevivingInDestoryRace = "摧毁赛复活";
    public const string CostByRevivingInBossFight = "Boss战复活";
    public const string CostByRevivingInEndless = "无尽赛复活";
    public const string CostByUsingInDiamondsFightRace = "钻石挑战赛";
    public const string CostByBuyingDriver = "车手购买";
    public const string CostByStrengtheningDriver = "车手强化";
    public const string CostByGoldAthleticRace = "金币竞技赛";
    public const string CostByBuyingPropInEndlessMode = "无尽道具购买";
    //金钱获取
    public const string GainByUploadingJinJiResult = "上传竞技结果获得奖励";
    public const string GainByRongHeFailed = "融合失败返现";
    public const string GainByGettingReward = "领取任务奖励";
    public const string GainBySuccessInRace = "关卡结算获得";
    public const string GainByFreeToUsingBuyingSomethingInTutorial = "引导赠予";
    public const string GainByReadTheMail = "查收邮件奖励";
    public const string GainByUsingLottery = "抽奖获取";
    public const string GainByPayingCash = "现金购买";
    public const string GainBySignningDay = "每日签到奖励";
    public const string GainByGiftToCoin = "礼包获取";
    public const string GainByWinMoreTimesInRace = "竞技获胜次数达标奖励";
    public const string GainByInvitingFreinds = "邀请好友奖励";
    public const string GainByRepeatingBuyingBackMoney = "重复购买返现";
    public const string GainByGettingExtraBonus = "额外奖励";
    //参与比赛次数
    public const string TimesGoIntoUnlimit = "无尽参与次数";
    public const string TimesGoIntoRace = "竞技参与次数";
    //最高评分统计
    public const string InUnlimitMaxScoreSection0 = "无尽1~5万人数";
    public const string InUnlimitMaxScoreSection1 = "无尽5~10万人数";
    public const string InUnlimitMaxScoreSection2 = "无尽10~15万人数";
    public const string InUnlimitMaxScoreSection3 = "无尽15万+人数";
    /// <summary>
    /// Inclusive lower bounds of unlimited-mode stages 0 to 3; a score below UnlimitScorePoint0
    /// gets stage -1. UnlimitScorePoint2 is also the exclusive upper bound of the random suffix in
    /// CreateMachineIdentifier.
    /// </summary>
    public const int UnlimitScorePoint0 = 10000;
    public const int UnlimitScorePoint1 = 50000;
    public const int UnlimitScorePoint2 = 100000;
    public const int UnlimitScorePoint3 = 150000;
    public const string InRaceMaxScoreSection0 = "竞技0~500人数";
    public const string InRaceMaxScoreSection1 = "竞技501~1000人数";
    public const string InRaceMaxScoreSection2 = "竞技1001~1500人数";
    public const string InRaceMaxScoreSection3 = "竞技1500+人数";
    /// <summary>
    /// GetScoreStage does not read RaceScorePoint0; it tests score &lt;= 0 itself. RaceScorePoint2
    /// is also the exclusive upper bound of the random part of SpawnPayOrderId.
    /// </summary>
    public const int RaceScorePoint0 = 0;
    public const int RaceScorePoint1 = 500;
    public const int RaceScorePoint2 = 1000;
    public const int RaceScorePoint3 = 1500;
    public const string MaxScoreHistoryInRace = "MaxScoreHistoryInRace";
    public const bool isTestPay = false; //测试关闭支付

    //参与无尽次数统计
    public static void SetConsumeTimes(string reason)
    {
        // Sends a counting event named after the reason plus the suffix 次数, so 抽奖 becomes 抽奖次数; a
        // null reason sends nothing. The += builds a new string, so the caller's value is
        // untouched.
        if (reason == null)
        {
            return;
        }

        reason += "次数";

        DCEvent.onEvent(reason);
    }

    /// <summary>
    /// Buckets a score into stage 0 to 3 using the lower bounds of the chosen mode. It returns -1
    /// when the score is below stage 0 or the mode is NoneSection. Unlimited mode: 9999 gives -1,
    /// 10000 gives 0, 72000 gives 1 (at least 50000, under 100000), and 150000 or more gives 3.
    /// </summary>
    public static int GetScoreStage(int score, SectionType sectionType = SectionType.NoneSection)
    {
        int stage = -1;
        switch (sectionType)
        {
            case SectionType.UnlimitSection:
                {
                    if (score < UnlimitScorePoint0)
                    {
                        stage = -1;
                    }
                    else if (score >= UnlimitScorePoint0 && score < UnlimitScorePoint1)
                    {
                        stage = 0;
                    }
                    else if (score >= UnlimitScorePoint1 && score < UnlimitScorePoint2)
                    {
                        stage = 1;
                    }
                    else if (score >= UnlimitScorePoint2 && score < UnlimitScorePoint3)
                    {
                        stage = 2;
                    }
                    else if (score >= UnlimitScorePoint3)
                    {
                        stage = 3;
                    }
                }
                break;
            case SectionType.RaceSection:
                {

                    // In race mode, zero and negative scores give -1 and any positive score under
                    // 500 gives 0. So 1 already counts as stage 0, and 500 counts as stage 1.
                    if (score <= 0)
                    {
                        stage = -1;
                    }
                    else if (score < RaceScorePoint1)
                    {
                        stage = 0;
                    }
                    else if (score >= RaceScorePoint1 && score < RaceScorePoint2)
                    {
                        stage = 1;
                    }
                    else if (score >= RaceScorePoint2 && score < RaceScorePoint3)
                    {
                        stage = 2;
                    }
                    else if (score >= RaceScorePoint3)
                    {
                        stage = 3;
                    }
                }
                break;
        }
        return stage;
    }

    public static int GetScoreStageInUnlimitSection(int score)
    {
        return GetScoreStage(score, SectionType.UnlimitSection);
    }

    public static int GetScoreStageInRaceSection(int score)
    {
        return GetScoreStage(score, SectionType.RaceSection);
    }

    /// <summary>
    /// Sends the stage's event name for the given mode. Stage -1, any value outside 0 to 3 and
    /// NoneSection send nothing, so a result of GetScoreStage can be passed in without checking it
    /// first.
    /// </summary>
    public static void TriggerEventByStage(int stage = -1, SectionType sectionType = SectionType.NoneSection)
    {
        switch (sectionType)
        {
            case SectionType.UnlimitSection:
                {
                    if (stage == 0)
                    {
                        DCEvent.onEvent(InUnlimitMaxScoreSection0);
                    }
                    else if (stage == 1)
                    {
                        DCEvent.onEvent(InUnlimitMaxScoreSection1);
                    }
                    else if (stage == 2)
                    {
                        DCEvent.onEvent(InUnlimitMaxScoreSection2);
                    }
                    else if (stage == 3)
                    {
                        DCEvent.onEvent(InUnlimitMaxScoreSection3);
                    }
                }
                break;
            case SectionType.RaceSection:
                {
                    if (stage == 0)
                    {
                        DCEvent.onEvent(InRaceMaxScoreSection0);
                    }
                    else if (stage == 1)
                    {
                        DCEvent.onEvent(InRaceMaxScoreSection1);
                    }
                    else if (stage == 2)
                    {
                        DCEvent.onEvent(InRaceMaxScoreSection2);
                    }
                    else if (stage == 3)
                    {
                        DCEvent.onEvent(InRaceMaxScoreSection3);
                    }
                }
                break;
        }
    }

    public static void TriggerEventByStageInUnlimitSection(int stage = -1)
    {
        TriggerEventByStage(stage, SectionType.UnlimitSection);
    }

    public static void TriggerEventByStageInRaceSection(int stage = -1)
    {
        TriggerEventByStage(stage, SectionType.RaceSection);
    }



    /// <summary>
    /// Builds an order id by joining, with no separators, the account id from Awake, the Unix time
    /// in milliseconds and a random integer from 0 to 999. Random.Range with int bounds excludes
    /// the maximum, RaceScorePoint2. Before Awake has run, the account part is empty.
    /// </summary>
    public static string SpawnPayOrderId()
    {
        string orderId = Main.IdAccount + Main.GetTimeStamp(false) + Random.Range(0, Main.RaceScorePoint2);//订单通过账户 时间  随机 生成
        UnityEngine.Debug.Log("OrderId=" + orderId);
        return orderId;
    }
    /// <summary>
    /// Reports a spend to analytics; it reads the saved balances but does not change them. RMB
    /// spends go through paymentSuccess with a fresh order id, CNY and PaymentType. Coin and
    /// diamond spends go through DCCoin.lost with the balance read from Save at this moment, so
    /// that balance includes this spend only if the caller deducted first. The cast to long drops
    /// the fraction, so 12.9 is reported as 12. Any other MoneyType is ignored.
    /// </summary>
    public static void LostCurrentAndCoin(string reason, MoneyType CostType, float cost)
    {
        UnityEngine.Debug.Log("LostCurrentAndCoin reason=" + reason + ",CostType=" + CostType + ",cost=" + cost);
        if (CostType == MoneyType.RMB)
        {

            DCVirtualCurrency.paymentSuccess(SpawnPayOrderId(), reason, cost, CurrencyType, PaymentType);
        }
        else if (CostType == MoneyType.Coin)
        {
            DCCoin.lost(reason, GOLD_COINTYPE, (long)(cost), Save.GetPackData().CoinCount);
        }
        else if (CostType == MoneyType.Diamond)
        {
            DCCoin.lost(reason, DIAMONDS_COINTYPE, (long)(cost), Save.GetPackData().DiamondCount);
        }
    }

    /// <summary>
    /// PaymentType and CurrencyType label every RMB payment sent by LostCurrentAndCoin. DC_APPID
    /// and DC_CHANNEL go to the SDK initialisation in Awake. APK_Key is the only key VerifyKeyStore
    /// accepts.
    /// </summary>
    public const string PaymentType = "短信支付";
    public const string CurrencyType = "CNY";
    public const string DC_APPID = "YOUR_DATAEYE_APP_ID";
    public const string DC_CHANNEL = "YOUR_DATAEYE_CHANNEL";
    public static string APK_Key = "tSNsfmbSNMXmuG7gIENg9iv+u3I=";

    /// <summary>
    /// Mirror of LostCurrentAndCoin for gains, but it reports only coin and diamond gains; RMB and
    /// other types send nothing. The amount is truncated to long in the same way.
    /// </summary>
    public static void GainCurrentAndCoin(string reason, MoneyType CostType, float gain)
    {
        UnityEngine.Debug.Log("GainCurrentAndCoin reason=" + reason + ",CostType=" + CostType + ",gain=" + gain);
        if (CostType == MoneyType.Coin)
        {
            DCCoin.gain(reason, GOLD_COINTYPE, (long)(gain), Save.GetPackData().CoinCount);
        }
        else if (CostType == MoneyType.Diamond)
        {
            DCCoin.gain(reason, DIAMONDS_COINTYPE, (long)(gain), Save.GetPackData().DiamondCount);
        }
    }

    /// <summary>
    /// Coin-type labels passed to DCCoin by the two reporting methods: gold for MoneyType.Coin,
    /// diamonds for MoneyType.Diamond.
    /// </summary>
    public const string GOLD_COINTYPE = "金币";//游戏币类型--目前只有两种：钻石和金币

    public const string DIAMONDS_COINTYPE = "钻石";



    public const bool isOpenAllCoinType = false;//是否开放所有的货币类型

    public const string HONOR_COINTYPE = "荣耀币";
    public const string REVIVE_COINTYPE = "复活币";

    /// <summary>
    /// Set in Start, not Awake, so LoadNoticePicData, StartGame and the loaders that go through
    /// Instance fail if they run before this object's Start.
    /// </summary>
    public static Main Instance;
    /// <summary>
    /// Becomes true in StartGame and is never reset here; until then OnApplicationPause does
    /// nothing.
    /// </summary>
    private bool m_HasEnterGame;
    /// <summary>
    /// Created as a component on this object in Start and closed in OnApplicationQuit.
    /// </summary>
    public static U3dWebClient webClient;
    /// <summary>
    /// Empty until Awake fills it from DCAccount; it prefixes every order id from SpawnPayOrderId.
    /// </summary>
    public static string IdAccount = string.Empty;

    private void Awake()
    {
        UnityEngine.Debug.Log("Application.bundleIdentifier: " + Application.bundleIdentifier);
        DCAgent.setReportMode(DCReportMode.DC_DEFAULT);
        DCAgent.getInstance().initWithAppIdAndChannelId(DC_APPID, DC_CHANNEL);

        IdAccount = DCAccount.getAccountId();
        UnityEngine.Debug.Log("IdAccount=" + IdAccount);
    }
    /// <summary>
    /// Time since the Unix epoch in UTC, in seconds or milliseconds. Convert.ToInt64 rounds to the
    /// nearest whole number, with halves going to the even neighbour, rather than truncating: 2.5 s
    /// becomes 2 and 3.5 s becomes 4.
    /// </summary>
    public static long GetTimeStamp(bool inSeconds = true)
    {
        TimeSpan ts = System.DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        long ret;
        if (inSeconds)
            ret = System.Convert.ToInt64(ts.TotalSeconds);
        else
            ret = System.Convert.ToInt64(ts.TotalMilliseconds);
        return ret;
    }
    //章节通关统计
    public static void CheckCurPassedGk(int chapter, int level)
    {
        // Sends a level-cleared event at most once per saved PlayerPrefs state. The event name,
        // e.g. 3章5关通关 for chapter 3 level 5, doubles as an int flag key that is set to 1 before
        // the event is sent. Chapter 1 level 0 uses 首次引导关通关 instead, and a chapter of 0 or less
        // sends nothing. Clearing PlayerPrefs lets the events fire again.
        if (chapter <= 0)
        {
            return;
        }
        string nameGk = chapter + "章" + level + "关";
        if (chapter == 1)
        {
            if (level == 0)
            {
                nameGk = "首次引导关";
            }
            else
            {
                nameGk = chapter + "章" + level + "关";
            }
        }
        nameGk += "通关";
        if (PlayerPrefs.GetInt(nameGk) == 1)
        {
            return;
        }
        PlayerPrefs.SetInt(nameGk, 1);
        DCEvent.onEvent(nameGk);
        UnityEngine.Debug.Log("CheckCurPassedGk nameGk=" + nameGk);
    }


    private IEnumerator TestReadFile()
    {
        string testFilePath = UINotice.GetStreamingAssetForWWW()+"TestShowImg.png";
        WWW www = new WWW(testFilePath);
        yield return www;
        if (www == null)
        {
        }
        else if (!string.IsNullOrEmpty(www.error))
        {
            UnityEngine.Debug.Log("The www.error=" + www.error);
        }
        else
        {
            UnityEngine.Debug.Log("Success testFilePath=" + testFilePath);
        }
    }

    /// <summary>
    /// Instance is assigned first because the loading chain started below by
    /// MainAsset.LoadMainAsset calls back into Main.Instance. UIManager is initialised before the
    /// start UI is loaded, and the progress bar is reset before asset loading begins adding to it.
    /// </summary>
    void Start()
    {
		UnityEngine.Debug.Log("Start==");
        Instance = this;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        UIManager.Instance.Init();

        VOFrame.Init(MonoSingleton<AndroidPlugins>.instance.GetApkKey(),MonoSingleton<AndroidPlugins>.instance.GetPackeName());
        GameCenterManager.Instance.Init();
        UIGlobal.AdaptiveUI();
        UIManager.Instance.DoLoadUI("UINew/Start/UIStart");
        UIChange.ShowLoadingFor(GameType.Infinite, true);
        LoadProgress.RestartProgress();
        MainAsset.LoadMainAsset();

        webClient = gameObject.AddComponent<U3dWebClient>();
        Application.targetFrameRate = 45;

		// Application.Quit does not return early from Start, so if the key check fails,
		// CheckNoticeNetData below still runs before the application closes.
		VerifyKeyStore ();

        MainAsset.CheckNoticeNetData();
    }

	/// <summary>
	/// Compares the key reported by the Android plugin with a list holding only APK_Key and quits
	/// the application on any mismatch, including an empty or null key.
	/// </summary>
	private static void VerifyKeyStore() 
	{
		List<string> countriesList = new List<string>{
			APK_Key
		};
		string _apkKey = MonoSingleton<AndroidPlugins>.instance.GetApkKey();
		UnityEngine.Debug.Log ("_apkKey:" + _apkKey);

		bool _isCrack = !countriesList.Contains(_apkKey);
		if(_isCrack)
		{
			Debug.Log("_apkKey:" + _apkKey  +"  _isCrack: " + _isCrack);
			Application.Quit();
		}
	}

    private static void CheckLegalTime()
    {
        int minmonth = 4;
        int maxmonth = 9;


        DateTime _now = DateTime.Now;

        if (_now.Year < 2017)
        {
            return;
        }


        if (_now.Year == 2017 && _now.Month < maxmonth && _now.Month >= minmonth)
        {
            return;
        }


        if (_now.Year == 2017 && _now.Month == maxmonth && _now.Day <= 30)
        {
            return;
        }

        Debug.Log("_now.Year:" + _now.Year + "_now.Month" + _now.Month +"_now.Day" + _now.Day );

        Application.Quit();

    }

    public static string machine;//点击登陆情求设备id

    /// <summary>
    /// Reuses the stored machine id. If it is null or "0", it builds one from
    /// SystemInfo.deviceUniqueIdentifier followed by a System.Random number from 0 to 99999 (Next
    /// excludes UnlimitScorePoint2), so device id X with 345 gives X345. The new id is stored, so
    /// later runs keep it.
    /// </summary>
    public static void CreateMachineIdentifier()
    {
        machine = Save.GetNetData().GetMachineIdentifier();
        //如果情况 没获取到 重新频生成
        if (machine == null || machine == "0")
        {
            System.Random r = new System.Random();
            int randomNumber = r.Next(0, UnlimitScorePoint2);

            string identifier = SystemInfo.deviceUniqueIdentifier;
            identifier = identifier + randomNumber;
            machine = identifier;
            Save.GetNetData().SetMachineIdentifier(machine);
        }
    }
    void Update()
    {
        // GetKey is true on every frame the key is held, so Save.ClearData runs repeatedly while
        // F2 stays down.
        if (Input.GetKey(KeyCode.F2))
        {
            Save.ClearData();
        }

        if (Input.GetKey(KeyCode.F7))
        {

        }
    }

    /// <summary>
    /// Runs before Save.SaveData in OnApplicationQuit, so anything CarSell.CheckFreeCarStatus
    /// changes in saved data is written in the same quit.
    /// </summary>
    private void BeforeQuitDoSomething()
    {
		UnityEngine.Debug.Log ("BeforeQuitDoSomething");
        //退出处理
        CarSell.CheckFreeCarStatus();
    }

    public static void QuitDataEyeSdk()
    {
		UnityEngine.Debug.Log ("QuitDataEyeSdk+++++++++++++++");
        DCAgent.onKillProcessOrExit();  
    }


    /// <summary>
    /// When true, OnApplicationQuit returns at once: nothing is saved, managers are not told, the
    /// web client stays open and the SDK is not notified.
    /// </summary>
    public bool isAbortQuit;
    void OnApplicationQuit()
    {
        if (isAbortQuit)
        {
            return;
        }

        BeforeQuitDoSomething();
        Save.SaveData();

        Manager.OnApplicationQuit();

        webClient.Close_WebClient();

        QuitDataEyeSdk();



    }

    /// <summary>
    /// Only acts after StartGame; it shows the pause menu when the game UI is on screen.
    /// </summary>
    void OnApplicationPause()
    {
        UnityEngine.Debug.Log("OnApplicationPause ");
        if (m_HasEnterGame)
        {
            UIGame ug = UIManager.GetUI<UIGame>();
            if (ug.InShowing())
            {
                ug.ShowPauseMenu();
            }
        }
    }

    /// <summary>
    /// Last step of loading, reached from DelayStartGame, or directly from LoadNoticePicData when
    /// there are no notice images. It adds the final progress share, raises the MainAsset load
    /// event, initialises Config and Manager, marks the game entered and starts StoryCheck every
    /// second after a one-second delay. InvokeRepeating finds StoryCheck by its name, so renaming
    /// that method silently stops the checks.
    /// </summary>
    public static void StartGame()
    {
        LoadProgress.AddProgress(1, 0.1f);
        EventManager.TriggerEvent(EventKey.LoadAsset, false, new object[] { LoadAssetType.MainAsset });
        Config.Init();
        Manager.Init();
        Instance.m_HasEnterGame = true;
        Instance.gameObject.AddComponent<MainHead>();

        CreateMachineIdentifier();

        Instance.InvokeRepeating("StoryCheck", 1, 1);

        MonoSingleton<AndroidPlugins>.instance.StartGame();

        CheckVersionUpdate();

    }

    public bool isNeedToOpenNotice;

    /// <summary>
    /// Image cache keyed by NoticeImg&lt;id&gt;.png. Both loaders add to it and never replace an
    /// entry, so a key keeps the first texture stored under it.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, Texture2D> NoticeImgDic =
      new System.Collections.Generic.Dictionary<string, Texture2D>();


    //LoadNoticePicData
    public List<NoticeGetResponce> NeedLoadNgrList = new List<NoticeGetResponce>();


    Stopwatch stopwatch = new Stopwatch();
    /// <summary>
    /// Called through Main.Instance by MainAsset once the main assets finish.
    /// </summary>
    public void LoadNoticePicData()
    {
        // An empty NeedLoadNgrList starts the game at once without loading any image.
        if (Instance.NeedLoadNgrList.Count <= 0)
        {
            Debug.Log("Not need to Load Notice Img");
            StartGame();
            return;
        }

        //开始计时
        stopwatch.Start(); 

        StartLoadNoticePicBatch(true);


    }

    //Start LoadNoticePicBatch
    public void StartLoadNoticePicBatch(bool isStartGame = true)
    {
        // Returns without starting anything on a null or empty list. With isStartGame false, the
        // images still load into the cache and files but report no progress and never start the
        // game.
        List<NoticeGetResponce> needLoadNgrList = Instance.NeedLoadNgrList;
        if (needLoadNgrList == null || needLoadNgrList.Count == 0)
        {
            return;
        }

        StartCoroutine(LoadNoticePicBatch(isStartGame));
    }

    /// <summary>
    /// Loads each notice image in turn, one yield per request. A cached PNG under the local path is
    /// read through its WWW path. Otherwise the remote picture URL is fetched, and its texture is
    /// encoded to PNG and written to the local path so the next run loads it locally. A failed
    /// request is logged and skipped but still advances progress, so one bad image does not stop
    /// the game from starting.
    /// </summary>
    IEnumerator LoadNoticePicBatch(bool isStartGame = true)
    {

        List<NoticeGetResponce> needLoadNgrList = Instance.NeedLoadNgrList;
        for (int i = 0; i < needLoadNgrList.Count; i++)
        {
            string nameImg = "NoticeImg" + needLoadNgrList[i].id + ".png";
            string pathSavePic = UINotice.GetPathOfLocalFileForRealPath() + nameImg;

            string strLoad = string.Empty;
            bool isNativeLoad = true;
            if (System.IO.File.Exists(pathSavePic))
            {
                strLoad = UINotice.GetPathOfLocalFileForWWW() + nameImg;
            }
            else
            {
                strLoad = needLoadNgrList[i].picture;
                isNativeLoad = false;
            }

            Debug.Log("strLoadl=" + strLoad);

            WWW www = new WWW(strLoad);
            yield return www;
            if (www == null)
            {
                Debug.Log("www == null");
            }
            else if (!string.IsNullOrEmpty(www.error))
            {
                Debug.Log("www.error：" + www.error);
                www.Dispose();
            }
            else
            {

                if (isNativeLoad)
                {
                    if (Instance.NoticeImgDic.ContainsKey(nameImg))
                    {
                        Debug.Log("Already exist! nameImg=" + nameImg);
                    }
                    else
                    {
                        Instance.NoticeImgDic.Add(nameImg, www.texture);
                        Debug.Log("Load Suceessfully! nameImg=" + nameImg);
                    }
                }
                else
                {
                    Texture2D texture = www.texture;
                    byte[] bytes = texture.EncodeToPNG();
                    System.IO.File.WriteAllBytes(pathSavePic, bytes);
                    Debug.Log("Load Suceessfully! name=" + nameImg);
                    if (!Instance.NoticeImgDic.ContainsKey(nameImg))
                    {
                        Instance.NoticeImgDic.Add(nameImg, www.texture);
                    }
                }
                www.Dispose();
            }

            // Progress is the share of items done. The last item passes exactly 1 so
            // FinishLoadNoticeImgData's >= 1 test holds whatever the division gives; with three
            // images the values are 0.333, 0.667, then 1.
            if (isStartGame)
            {
                if (i == needLoadNgrList.Count - 1)
                {
                    FinishLoadNoticeImgData(1);
                }
                else
                {
                    FinishLoadNoticeImgData(((float)(i + 1)) / needLoadNgrList.Count);
                }
            
            }
        }
    }

    /// <summary>
    /// Adds image progress with weight 0.2. At full progress it stops the stopwatch, logs the time
    /// and asks vp_Timer to call DelayStartGame 0.7 s later.
    /// </summary>
    void FinishLoadNoticeImgData(float pProgress)
    {
        LoadProgress.AddProgress(pProgress, 0.2f);

        if (pProgress >= 1)
        {
            //结束计时
            stopwatch.Stop();
            //获取当前实例测量得出的总时间
            TimeSpan timespan = stopwatch.Elapsed;
            double totalMilliseconds = timespan.TotalMilliseconds;
            Debug.Log("Run Total Time:" + totalMilliseconds);

            vp_Timer.In(0.7f, DelayStartGame);
        }
   }

    void DelayStartGame()
    {
        StartGame();
    }
    /// <summary>
    /// Loads one notice image into a UITexture on demand, using the same cache file, WWW path and
    /// dictionary as the batch loader; a null notice is ignored.
    /// </summary>
    public void LoadLocalImgInNoticeUi(NoticeGetResponce ngr,UITexture texture)
    {
        if (ngr == null)
        {
            return;
        }

        StartCoroutine(LoadLocalImgInUi(ngr, texture));
    }
    IEnumerator LoadLocalImgInUi(NoticeGetResponce ngr, UITexture texture)
    {
        string nameImg = "NoticeImg" + ngr.id + ".png";
        string pathSavePic = UINotice.GetPathOfLocalFileForRealPath() + nameImg;

        string strLoad = string.Empty;
        bool isNativeLoad = true;
        if (System.IO.File.Exists(pathSavePic))
        {
            strLoad = UINotice.GetPathOfLocalFileForWWW() + nameImg;
        }
        else
        {
            strLoad = ngr.picture;
            isNativeLoad = false;
        }

        Debug.Log("strLoadl=" + strLoad);

        WWW www = new WWW(strLoad);
        yield return www;
        // On failure the UITexture is disabled, and success enables it again.
        if (www == null)
        {
            Debug.Log("www == null");
			//修改为屏蔽texture 组件
            texture.enabled = false;
        }
        else if (!string.IsNullOrEmpty(www.error))
        {
			//屏蔽
            texture.enabled = false;
            Debug.Log("www.error：" + www.error);
        }
        else
        {
			texture.enabled = true;
            if (isNativeLoad)
            {
                if (Instance.NoticeImgDic.ContainsKey(nameImg))
                {
                    Debug.Log("Already exist! nameImg=" + nameImg);
                }
                else
                {
                    Instance.NoticeImgDic.Add(nameImg, www.texture);
                    Debug.Log("Load Suceessfully! nameImg=" + nameImg);
                }
            }
            else
            {
                Texture2D texture2D = www.texture;
                byte[] bytes = texture2D.EncodeToPNG();
                System.IO.File.WriteAllBytes(pathSavePic, bytes);
                Debug.Log("Load Suceessfully! name=" + nameImg);
                if (!Instance.NoticeImgDic.ContainsKey(nameImg))
                {
                    Instance.NoticeImgDic.Add(nameImg, www.texture);
                }
            }
            // Shows the dictionary entry. When the key already existed, that may be a texture
            // cached earlier rather than the one just loaded.
            texture.mainTexture = Instance.NoticeImgDic[nameImg];
        }
        www.Dispose();
    }

    private static void CheckVersionUpdate()
    {
        MonoSingleton<UpdateManager>.instance.CheckVersionUpdate();
    }


    public static void FinishManagerInit()
    {
        UIManager.Instance.StartLoadAllUI();
    }

    

    public static void FinisLoadUI(bool isLoadCg)
    {
        MainDispose.AddTestScript();

        AudioManager.Instance.StopAll();
        LoadProgress.AddProgress(1, 0.1f);
        EventManager.TriggerEvent(EventKey.LoadAsset, false, new object[] { LoadAssetType.MainAsset });
    }
	//pIsPuase true 暂停 false 开启
    public static void Puase(bool pIsPuase,bool isPlayPauseMusic = true)
    {
        // Freezes or resumes game time and tells the player and NPC managers. Resuming always sets
        // timeScale to 1, so any other scale in use before the pause is not restored. When
        // isPlayPauseMusic is true, the Accelerator audio and then every source in AudioList are
        // paused, or all played on resume, including sources that were not playing before.
        Time.timeScale = pIsPuase ? 0 : 1;
        PlayerManager.Puase(pIsPuase);
        NPCManager.Puase(pIsPuase);

        if(isPlayPauseMusic== false){
            return;
        }
        GameObject GameMusic = AudioManager.Instance.Accelerator;
        if (!GameMusic)
        {
            return;
        }
        AudioObj gameAudioObj = GameMusic.GetComponent<AudioObj>();
        if (!GameMusic)
        {
            return;
        }
        if (pIsPuase)
        {
            gameAudioObj.PauseAudio();
        }
        else
        {
            gameAudioObj.PlayAudio();
        }

        foreach (AudioInfo info in AudioManager.Instance.AudioList)
        {
            if (pIsPuase)
            {
                info.audioSource.GetComponent<AudioSource>().Pause();
            }
            else
            {
                info.audioSource.GetComponent<AudioSource>().Play();
            }
        }
    }

    /// <summary>
    /// Repeated every second by InvokeRepeating from StartGame; refreshes story conditions and
    /// sign-in reward status.
    /// </summary>
    void StoryCheck()
    {
        StoryManager.RefreshCondition();
        UILogin.RefreshSignRewardStatus();
    }
}
