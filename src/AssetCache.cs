/*
 * Keeps loaded assets, each either an object or text, in one dictionary by path, and tags each
 * entry with a group number. The getters read a cached entry first. Otherwise they load
 * synchronously from Resources by the path without its suffix, and return the result without
 * storing it. UnLoadGroup drops all entries of one group at once, except the Forever group.
 * Re-adding a path replaces both its entry and its group.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loaded assets by path, each in a group; a path not in the cache is read from Resources on each
/// use and not kept.
/// </summary>
public class AssetCache
{
    private static AssetCache mInstance;

    private Dictionary<string, CacheObject> mCacheDict = new Dictionary<string, CacheObject>();

    public static AssetCache GetInstance()
    {
        if (mInstance == null)
        {
            // Created on the first request and then shared by every caller.
            mInstance = new AssetCache();
        }
        return mInstance;
    }

    public bool InAssetCache(string pAssetPath)
    {
        return pAssetPath != null && mCacheDict.ContainsKey(pAssetPath);
    }

    public void AddAssetObject(string pAssetPath, Object pObject, int pAssetGroup)
    {
        // Overwrites any entry already under the path, so the last add decides the group.
        mCacheDict[pAssetPath] = new CacheObject(pObject, pAssetGroup);
    }

    public void AddAssetObject(string pAssetPath, string pText, int pAssetGroup)
    {
        mCacheDict[pAssetPath] = new CacheObject(pText, pAssetGroup);
    }

    /// <summary>
    /// A path not in the cache belongs to AutoFree.
    /// </summary>
    public int GetAssetGroup(string pAssetPath)
    {
        CacheObject cache;
        if (pAssetPath != null && mCacheDict.TryGetValue(pAssetPath, out cache))
        {
            return cache.assetGroup;
        }
        return AssetGroup.AutoFree;
    }

    public void ChangeAssetGroup(string pAssetPath, int pAssetGroup)
    {
        CacheObject cache;
        // A path that isn't cached is ignored and is not added.
        if (mCacheDict.TryGetValue(pAssetPath, out cache))
        {
            cache.assetGroup = pAssetGroup;
        }
    }

    public void UnLoad(string pAssetPath)
    {
        mCacheDict.Remove(pAssetPath);
    }

    /// <summary>
    /// 在Unload的时候-1组不会被卸掉
    /// </summary>
    public void UnLoadGroup(int pAssetGroup)
    {
        if (pAssetGroup == AssetGroup.Forever)
        {
            return;
        }
        // Matching keys are gathered first, because removing from the dictionary while enumerating
        // it throws.
        List<string> pathList = new List<string>();
        foreach (KeyValuePair<string, CacheObject> kv in mCacheDict)
        {
            if (kv.Value.assetGroup == pAssetGroup)
            {
                pathList.Add(kv.Key);
            }
        }
        foreach (string path in pathList)
        {
            mCacheDict.Remove(path);
        }
    }

    /// <summary>
    /// Each call makes a new active instance of the cached model; null when there is none.
    /// </summary>
    public GameObject CreateGameObject(string pAssetPath)
    {
        GameObject prefab = GetObject<GameObject>(pAssetPath);
        if (prefab == null)
        {
            return null;
        }
        GameObject go = Object.Instantiate(prefab);
        // Activated because the cached template may be stored inactive, as the blank model built
        // by AssetObject is.
        go.SetActive(true);
        return go;
    }

    public T GetObject<T>(string pAssetPath) where T : Object
    {
        CacheObject cache;
        if (pAssetPath != null && mCacheDict.TryGetValue(pAssetPath, out cache))
        {
            // A cached entry of another type, or a text-only entry, gives null here, with no
            // Resources fallback.
            return cache.assetObject as T;
        }
        if (pAssetPath == null)
        {
            return null;
        }
        // 没有缓存的资源同步加载，不缓存
        return Resources.Load(AssetDispose.GetNoSuffixPath(pAssetPath), typeof(T)) as T;
    }

    public Texture GetTexture(string pAssetPath)
    {
        return GetObject<Texture>(pAssetPath);
    }

    public AudioClip GetAudioClip(string pAssetPath)
    {
        return GetObject<AudioClip>(pAssetPath);
    }

    public string GetText(string pAssetPath)
    {
        CacheObject cache;
        if (pAssetPath != null && mCacheDict.TryGetValue(pAssetPath, out cache))
        {
            // Text stored directly wins; otherwise a cached TextAsset supplies it, and any other
            // cached object gives null.
            if (cache.text != null)
            {
                return cache.text;
            }
            TextAsset textAsset = cache.assetObject as TextAsset;
            return textAsset != null ? textAsset.text : null;
        }
        if (pAssetPath == null)
        {
            return null;
        }
        // An uncached path is read from Resources on every call, and the text is not kept.
        TextAsset res = Resources.Load(AssetDispose.GetNoSuffixPath(pAssetPath), typeof(TextAsset)) as TextAsset;
        return res != null ? res.text : null;
    }
}
