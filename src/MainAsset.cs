/*
 * Runs the asset half of start-up as a chain of callbacks. CSV files load in a batch;
 * AfterLoadVOData then parses them, preloads early UI and starts the main asset batch. When that
 * batch reaches full progress, Main.Instance.LoadNoticePicData continues. CheckNoticeNetData is a
 * separate entry point that prepares account data and requests server notices.
 */
using UnityEngine;
using System.Collections.Generic;

//表
public class MainAsset
{
    //预加载资源
    public static void LoadMainAsset()
    {
        AssetManager.LoadBatchAsync(CsvDispose.GetCsvFilePaths(), AssetGroup.AutoFree, FinishLoadConfigFile);
    }

	//检查服务器公告
    public static void CheckNoticeNetData()
    {
        Debug.Log("CheckNoticeNetData");
		//初始化 当前账号数据中心
        Save.InitNetDataBeforeStartGame();

        //网络数据获取本地
        NoticeGlobal.Instance.Net_Get_Notice_Before_Start_Game();
    }

	//取数据后的回调函数
    private static void FinishLoadVOData()
    {
        AfterLoadVOData();
    }

	//加载CSV文件
    private static void FinishLoadConfigFile(float pProgress, params object[] pArgs)
    {
        // CSV loading carries weight 0.5 of the progress bar; the main asset batch below adds 0.2.
        LoadProgress.AddProgress(pProgress, 0.5f);
        if (pProgress >= 1)
        {
            AfterLoadVOData();
        }
    }

    private static void AfterLoadVOData()
    {
        // Reached when the CSV batch reports full progress. The main asset batch starts only after
        // CSV parsing, UI preloading and the Csv load event.
        CsvManager.Instance.LoadAllCsvFile();
        UIseLoader.LoadBeforeUILoads();
        EventManager.TriggerEvent(EventKey.LoadAsset, false, new object[] { LoadAssetType.Csv });
        Watch.ReStartWatch();
        AssetManager.LoadBatchAsync(GetMainAssetList(), AssetGroup.AutoFree, FInishLoadMainAsset);
    }

    private static void FInishLoadMainAsset(float pProgress, params object[] pArgs)
    {
        LoadProgress.AddProgress(pProgress, 0.2f);
        if (pProgress >= 1)
        {
            Main.Instance.LoadNoticePicData();
			
        }
    }

    //主要的资源
    private static List<string> GetMainAssetList()
    {
        List<string> list = new List<string>();
        list.Add("Scene/SceneData/RoadData.data");
        list.Add("Scene/SceneData/PrefabData.data");
        list.Add("Config/Track.xml");
        list.Add("Achievement/Achievement.xml");
        list.Add("GongGao/GongGao.xml");
        list.Add("Item/Item.xml");
        list.Add("Config/Score.xml");
        list.Add("Config/Environment.xml");
        
        return list;
    }
}
