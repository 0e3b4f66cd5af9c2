/*
 * Static path and text helpers for assets. They strip directories and extensions, build
 * platform-specific URLs into streaming assets, classify an asset by its extension, and decode
 * bytes to text while dropping a byte-order mark.
 */
using System;
using System.IO;
using System.Collections.Generic;

public class AssetDispose
{
    private static List<string> TEXTURE_LIST = new List<string>()
    {
        "PNG",
        "TGA",
        "JPG",
        "BMP",
    };

    private static List<string> AUDIO_LIST = new List<string>()
    {
        "OGG",
        "MP3",
        "MS",
    };

    private static List<string> TEXT_LIST = new List<string>()
    {
        "CSV",
        "DATA",
        "XML",
    };

    public static string GetAssetName(string pAssetPath)
    {
        // Looks for '/' first and falls back to '\' when none is found past index 0; with neither,
        // index is -1 and the whole string is kept. Example: 'ui/icons/hero.png' gives 'hero'.
        int index = pAssetPath.LastIndexOf("/");
        if (index <= 0)
        {
            index = pAssetPath.LastIndexOf("\\");
        }

        pAssetPath = pAssetPath.Substring(index + 1, pAssetPath.Length - index - 1);

        index = pAssetPath.LastIndexOf(".");
        return index > -1 ? pAssetPath.Substring(0, index) : pAssetPath;
    }

    public static string GetNoSuffixPath(string pAssetPath)
    {
        int index = pAssetPath.LastIndexOf(".");
        return index > -1 ? pAssetPath.Substring(0, index) : pAssetPath;
    }

    public static string GetFullAssetPath(string pAssetPath)
    {
        // Backslashes are normalized so Windows-style paths still form a valid URL.
        pAssetPath = pAssetPath.Replace("\\", "/");
       // 将路径替换为 / ，Android 使用 jar:file:// 加载，其他平台使用 file:/// 加载
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
        {
            return "jar:file://" + UnityEngine.Application.dataPath + "!/assets/" + pAssetPath;
        }
        else
        {
            return "file:///" + UnityEngine.Application.streamingAssetsPath + "/" + pAssetPath;
        }

    }

    public static AssetType GetAssetType(string pAssetPath)
    {
        int index = pAssetPath.LastIndexOf(".");
        // Takes the text after the last dot, or the whole path if there is none. It is matched
        // case-insensitively through ToUpper, e.g. 'bgm.Ogg' gives AUDIO; any unlisted extension
        // falls through to UNITY3D.
        string sufFix = pAssetPath.Substring(index + 1, pAssetPath.Length - index - 1);
        sufFix = sufFix.ToUpper();
        if (TEXTURE_LIST.Contains(sufFix))
        {
            return AssetType.TEXTURE;
        }
        else if (AUDIO_LIST.Contains(sufFix))
        {
            return AssetType.AUDIO;
        }
        else if (TEXT_LIST.Contains(sufFix))
        {
            return AssetType.TEXT;
        }
        else if (sufFix == "MAT")
        {
            return AssetType.MAT;
        }
        return AssetType.UNITY3D;
    }

    public static string GetTextWithoutBOM(byte[] pBytes)
    {
        //去掉BOM的方法
        MemoryStream ms = new MemoryStream(pBytes);
        // Passing true lets StreamReader detect and consume a byte-order mark, so it never appears
        // in the returned text.
        StreamReader sr = new StreamReader(ms, true);
        string text = sr.ReadToEnd();
        sr.Close();
        ms.Close();
        return text;
    }
}
