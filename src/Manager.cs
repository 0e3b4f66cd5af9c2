/*
 * Starts the game's subsystems in one fixed order through the static Init, calling each
 * singleton's Init directly. DoManagerInit is a second path that takes managers from a waiting
 * list one call at a time, so the work can be spread over frames. InitManager recreates that list
 * empty.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;


public class Manager
{
    #region Mgr初始化

    /// <summary>
    /// Starts as null and is created by InitManager, so Init must run before DoManagerInit.
    /// </summary>
    private List<ManagerBase> m_WaitInitBaseList;
    private static readonly Manager m_Instance = new Manager();

    public static void Init()
    {
        m_Instance.InitManager();
    }

    public static void OnApplicationQuit()
    {
        m_Instance.ApplicationQuit();
    }

    private void InitManager()
    {
        m_WaitInitBaseList = new List<ManagerBase>();

		// HOTween is set up before any manager, so managers that create tweens in their Init find
		// it ready.
		HOTween.Init(true, true, true);

		CamerFollow.Init ();

        CsvManager.Instance.Init();
        WeaponManager.Instance.Init();
        Save.Instance.Init();
        PeiJianDispose.instance.Init();     // 配件属性, OverTake读取
        SectionMgr.Instance.Init();
        SceneLoad.Instance.Init();
        ChannelMgr.Instance.Init();

        EncryptManager.Instance.Init();
        TimeManager.Instance.Init();
        TaskMgr.Instance.Init();
		EventManager.Instance.Init();
		PlayerManager.Instance.Init();

        {
            PackManager.Instance.Init();
            NPCManager.Instance.Init();
            NPCBirthMgr.Instance.Init();
            SceneManager.Instance.Init();
            // 关卡模块
            GKManager.Instance.Init();
            LiquidateManager.Instance.Init();
            AudioManager.Instance.Init();
            StoryManager.Instance.Init();
            CGManager.Instance.Init();
            // 对话框管理器
            DialogueManager.Instance.Init();
        }

        CarSpeedChange.Instance.Init();
        PayData.Instance.Init();

		ChapterManager.Instance.Init ();

		UnlockManager.instance.Init ();

		// Runs partway through the sequence, so the managers after it (from IOSPlugins to
		// GameAnalyzeLM) are not yet initialized when it is called.
		Main.FinishManagerInit ();

		IOSStore.IOSPlugins.Instance.Init ();

		MonsterMgr.Instance.Init ();
		WaveMgr.Instance.Init ();

		ItemManager.Instance.Init ();

		PropBirthMgr.Instance.Initialize ();

		HUDRoot.Instance.Init();

		// 屏幕效果
		MotionBlurMgr.Instance.Init();

		// 限时购买自动弹出礼包
		GiftBagPopManager.Instance.Init ();

		// 游戏统计
		GameAnalyzeLM.Instance.Init ();
    }

    private void ApplicationQuit()
    {
    }
    #endregion

    #region 分帧初始化Mgr
    /// <summary>
    /// Initializes the oldest waiting manager and returns true, or returns false once the list is
    /// empty; a caller can call it once per frame until it returns false.
    /// </summary>
    public static bool DoManagerInit()
    {
        if (m_Instance.m_WaitInitBaseList.Count <= 0)
            return false;

        ManagerBase lManager = m_Instance.m_WaitInitBaseList[0];
        m_Instance.m_WaitInitBaseList.RemoveAt(0);
        lManager.Init();

        return true;
    }
    #endregion

}
