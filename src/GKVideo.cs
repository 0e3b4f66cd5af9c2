using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡视频: the videos uploaded for each level (GK), by level id.
/// </summary>
public class GKVideo
{
    public static Dictionary<int, GKVideoItem> videos = new Dictionary<int, GKVideoItem>();

    /// <summary>
    /// pData is the video url, "@", then the JSON of its GKVideoItem; the item is kept under its
    /// level, a later upload of the same level replacing it.
    /// </summary>
    public static void UploadingGKVideo(string pData)
    {
        int at = pData.IndexOf('@');
        if (at < 0)
        {
            Debug.LogError("UploadingGKVideo bad data:" + pData);
            return;
        }
        GKVideoItem item = JsonManager.StringToObject<GKVideoItem>(pData.Substring(at + 1));
        item.url = pData.Substring(0, at);
        videos[item.gkId] = item;
        Debug.Log("UploadingGKVideo gkId:" + item.gkId + " url:" + item.url);
    }
}
