/*
 * Decides whether the app needs updating. Init parses a bundled text asset of "key|value" lines.
 * CheckVersionUpdate downloads "Vesion.txt" from m_CdnUrl and parses it the same way. After the
 * download finishes, even after an error, updateVersion compares the two versions. It shows the
 * update UI when the local version is older; otherwise it advances the loading progress.
 */
using UnityEngine;
using System;
using System.Collections;

public class UpdateManager : MonoSingleton<UpdateManager>
{
    public string m_AppUrl = string.Empty;
    public string m_CdnUrl = string.Empty;
    public string m_VersionInfo = "您好，当前版本不是最新版本。";

    public WWW currWWW;

    public int m_CdnVersion;
    public int m_LocalVersion;
    public bool m_isForceUpdate;

    void Start()
    {
    }

    public override void Init()
    {
        // The "Version/VersionAndroid" text asset must exist; its lines supply the starting CDN
        // address and versions.
        TextAsset _textAsset = Resources.Load("Version/VersionAndroid") as TextAsset;

        UnityEngine.Debug.Log("_textAsset.text: " + _textAsset.text);

        LoadServerInfo(_textAsset.text);
    }
	// 检查更新
    public void CheckVersionUpdate()
    {
        WWW tmpWWW = null;

        StartCoroutine(() =>
        {
            UnityEngine.Debug.Log("UpdateManager path:" + m_CdnUrl + "/Vesion.txt");
            tmpWWW = new WWW(m_CdnUrl + "/Vesion.txt");
            currWWW = tmpWWW;            
            return tmpWWW;
        },
        () =>
        {
            // On error the server data is not loaded, so the comparison (和服务端比较, run once by
            // ToDo's finally) uses the versions from the bundled file.
            currWWW = null;
            if (!string.IsNullOrEmpty(tmpWWW.error))
            {
                UnityEngine.Debug.LogError(tmpWWW.error);
            }
            else
            {
                UnityEngine.Debug.Log(tmpWWW.text);
                LoadServerInfo(tmpWWW.text);
            }
            tmpWWW.Dispose();
        });

    }

    void updateVersion()
    {
        // Equal versions count as up to date; local 3 with CDN 4 shows the update UI.
        if(m_LocalVersion < m_CdnVersion)
        {
            UIManager.GetUI<UIUpdateVersion>(true).Show();
        }
        else
        {
            // 进入
            LoadProgress.AddProgress(1f, 0.1f);
        }
    }

    public void StartCoroutine(Func<object> action, Action backAction)
    {
        StartCoroutine(ToDo(action, backAction));
    }

    /// <summary>
    /// Yielding the WWW waits until the download ends. An exception in backAction is logged, not
    /// rethrown, and the finally block still runs the version comparison.
    /// </summary>
    IEnumerator ToDo(Func<object> action, Action backAction)
    {
        yield return action();
        try
        {
            backAction();
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.LogError(ex);
        }
        finally
        {
            updateVersion();
        }
        
        
    }

    private void LoadServerInfo(string webServerInfo)
    {
        if (!string.IsNullOrEmpty(webServerInfo))
        {
            UnityEngine.Debug.Log("webServer info :" + webServerInfo);
            // Stripping "\r" lets CRLF text parse. Each known key takes the field after '|', so
            // "cdnv|12" sets m_CdnVersion to 12. Unknown lines are skipped, and a later duplicate
            // key overwrites an earlier one.
            string[] tmpInfo = webServerInfo.Replace("\r", string.Empty).Split('\n');
            for (int i = 0; i < tmpInfo.Length; i++)
            {
                UnityEngine.Debug.Log("text:" + tmpInfo[i]);
                if (tmpInfo[i].StartsWith("cdnurl|"))
                {

                    m_CdnUrl = tmpInfo[i].Split('|')[1];
                }
                else if (tmpInfo[i].StartsWith("cdnv|"))
                {
                    m_CdnVersion = int.Parse(tmpInfo[i].Split('|')[1]);
                }
                else if (tmpInfo[i].StartsWith("appurl|"))
                {
                    m_AppUrl = tmpInfo[i].Split('|')[1];
                }
                else if (tmpInfo[i].StartsWith("localv|"))
                {
                    m_LocalVersion = int.Parse(tmpInfo[i].Split('|')[1]);
                }
                else if (tmpInfo[i].StartsWith("forceupdate|"))
                {
                    // Only the value 1 turns on forced update; any other number turns it off.
                    m_isForceUpdate = (int.Parse(tmpInfo[i].Split('|')[1]) == 1) ? true : false;
                }
            }
        }
    }
}
