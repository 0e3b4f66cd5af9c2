/*
 * Front end for asynchronous asset loading. mWaitLoadAssetDict registers each path once, so
 * repeated requests share one AssetObject. New objects are queued on an AssetLoading component
 * that this class creates. Requests for cached paths are answered immediately after moving the
 * asset to the requested group. Batches can be built either from a list or through the
 * PrepareBatchAsync, AddBatchAsync, StartBatchAsync sequence. Unload methods drop registrations
 * and cache entries and then ask Unity to free unused assets.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

internal class AssetManagerMC
{    
    private AssetLoading mAssetLoading;
    /// <summary>
    /// Null except between PrepareBatchAsync and StartBatchAsync; maps path to group, so a path
    /// added twice keeps the last group.
    /// </summary>
    private Dictionary<string, int> mBatchDict;
    //key=AssetPath, value=AssetObject
    //资源只加载一次
    
    private Dictionary<string, AssetObject> mWaitLoadAssetDict;
    private ResourceLoad m_ResourceLoad;

    public void Init()
    {
        mBatchDict = null;
        mWaitLoadAssetDict = new Dictionary<string, AssetObject>();

        // Hidden host object that owns the loader coroutines and the resource loader; it outlives
        // scene loads like this manager does.
        GameObject _assetHeartObject = new GameObject("AssetHeart");
        GameObject.DontDestroyOnLoad(_assetHeartObject);
        mAssetLoading = _assetHeartObject.AddComponent<AssetLoading>();
        mAssetLoading.Init();
        m_ResourceLoad = _assetHeartObject.AddComponent<ResourceLoad>();
    }

    public AssetWaiting LoadAsync(object pOwner, string pAssetPath, LoadCallBack pLoadCallBack, int pAssetGroup, params object[] pArgs)
    {
        if (string.IsNullOrEmpty(pAssetPath))
        {
            // An empty path is only logged; the request still proceeds with it.
            ToolLog.LogError(LogUser.All, "AssetPath is null");
        }
        // Owners are identified by hash code, and a null owner becomes 0.
        int _ownerHashCode = pOwner == null ? 0 : pOwner.GetHashCode();
        AssetUser _assetUser = new AssetUser(_ownerHashCode, pAssetPath, pLoadCallBack, pAssetGroup, pArgs);
        return LoadAsync(_assetUser, pArgs);
    }

    public AssetWaiting LoadAsync(AssetUser pAssetUser, params object[] pArgs)
    {
        if (pAssetUser == null)
        {
            return null;
        }

        AssetWaiting _assetWaiting = new AssetWaiting(pAssetUser);
        string _assetPath = pAssetUser.assetPath;
        //资源已经下载过
        if (AssetCache.GetInstance().InAssetCache(_assetPath))
        {
            AssetCache.GetInstance().ChangeAssetGroup(_assetPath, pAssetUser.assetGroup);
            pAssetUser.NoticUserFinishLoad();
        }
        //正在加载中
        else if (mWaitLoadAssetDict.ContainsKey(_assetPath))
        {
            mWaitLoadAssetDict[_assetPath].AddAssetUser(pAssetUser);
        }
        else
        {
            AssetObject _assetObject = new AssetObject(_assetPath);
            _assetObject.AddAssetUser(pAssetUser);

            mWaitLoadAssetDict[_assetPath] = _assetObject;
            mAssetLoading.AddLoadAsset(_assetObject);
        }

        return _assetWaiting;
    }

    public void LoadBatchAsync(List<string> pPathList, int pAssetGroup, LoadBatchCallBack pLoadBatchCallBack, params object[] pArgs)
    {
        // A null or empty list reports progress 1 immediately with pArgs.
        if (pPathList == null || pPathList.Count <= 0)
        {
            if (pLoadBatchCallBack != null)
            {
                pLoadBatchCallBack(1, pArgs);
            }
            return;
        }

        List<AssetObject> _assetObjectList = new List<AssetObject>();
        foreach (string _assetPath in pPathList)
        {
            // Cached paths are regrouped but left out of the batch, so progress covers only
            // uncached paths. Example: 3 paths with 1 cached report 0.5 then 1; all cached gives
            // an empty batch that reports 1 at once.
            if (AssetCache.GetInstance().InAssetCache(_assetPath))
            {
                AssetCache.GetInstance().ChangeAssetGroup(_assetPath, pAssetGroup);
            }
            else if (mWaitLoadAssetDict.ContainsKey(_assetPath))
            {
                // Assets already waiting are regrouped and join this batch, so batch progress
                // waits for them too.
                mWaitLoadAssetDict[_assetPath].SetAssetGroup(pAssetGroup);
                _assetObjectList.Add(mWaitLoadAssetDict[_assetPath]);
            }
            else
            {
                AssetObject _assetObject = new AssetObject(_assetPath);
                _assetObject.SetAssetGroup(pAssetGroup);
                mWaitLoadAssetDict[_assetPath] = _assetObject;

                _assetObjectList.Add(_assetObject);
            }
        }

        mAssetLoading.AddLoadBatch(pLoadBatchCallBack, _assetObjectList, pArgs);
    }

    public void PrepareBatchAsync()
    {
        mBatchDict = new Dictionary<string, int>();
    }

    public void AddBatchAsync(string pAssetPath, int pAssetGroup)
    {
        // Calling this before PrepareBatchAsync logs an error and drops the path.
        if (mBatchDict == null)
        {
            Debug.LogError("pless use function PrepareBatchAsync() first");
            return;
        }

        mBatchDict[pAssetPath] = pAssetGroup;
    }

    public void StartBatchAsync(LoadBatchCallBack pLoadBatchCallBack, params object[] pArgs)
    {
        // Without a prepared batch, the callback gets progress 1 at once.
        if (mBatchDict == null)
        {
            if (pLoadBatchCallBack != null)
            {
                pLoadBatchCallBack(1, pArgs);
            }
            return;
        }

        List<AssetObject> _assetObjectList = new List<AssetObject>();
        foreach (KeyValuePair<string, int> _kv in mBatchDict)
        {
            if (AssetCache.GetInstance().InAssetCache( _kv.Key))
            {
                AssetCache.GetInstance().ChangeAssetGroup(_kv.Key, _kv.Value);
            }
            else
            {
                if (mWaitLoadAssetDict.ContainsKey(_kv.Key))
                {
                    mWaitLoadAssetDict[_kv.Key].SetAssetGroup(_kv.Value);
                    _assetObjectList.Add(mWaitLoadAssetDict[_kv.Key]);
                }
                else
                {
                    AssetObject _assetObject = new AssetObject(_kv.Key);
                    _assetObject.SetAssetGroup(_kv.Value);
                    mWaitLoadAssetDict[_kv.Key] = _assetObject;

                    _assetObjectList.Add(_assetObject);
                }
            }               
        }
        mAssetLoading.AddLoadBatch(pLoadBatchCallBack, _assetObjectList, pArgs);
        // Clears the pending set, so every new batch must start with PrepareBatchAsync.
        mBatchDict = null;
    }

    /// <summary>
    /// Paths registered or cached (LoadRightNow caches without registering) are unloaded.
    /// </summary>
    public void UnLoad(string pAssetPath)
    {
        if (!mWaitLoadAssetDict.ContainsKey(pAssetPath) && !AssetCache.GetInstance().InAssetCache(pAssetPath))
        {
            return;
        }

        // Drops the registration and cache entry, then asks Unity to free assets no longer
        // referenced.
        mWaitLoadAssetDict.Remove(pAssetPath);
        AssetCache.GetInstance().UnLoad(pAssetPath);
        Resources.UnloadUnusedAssets();
    }

    public void UnloadGroup(int pAssetGroup)
    {
        // Keys are gathered first because a dictionary cannot be modified while it is being
        // enumerated.
        List<string> _assetList = new List<string>();

        foreach (KeyValuePair<string, AssetObject> kv in mWaitLoadAssetDict)
        {
            if (kv.Value.assetGroup == pAssetGroup)
            {
                _assetList.Add(kv.Key);
            }                             
        }

        foreach (string _assetPath in _assetList)
        {
            mWaitLoadAssetDict.Remove(_assetPath);
        }

        // Cached assets of the group are unloaded as well as waiting ones, followed by a Unity
        // unload pass and a garbage collection.
        AssetCache.GetInstance().UnLoadGroup(pAssetGroup);

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public void RemoveWaitLoadAsset(string pAssetPath)
    {
        // Any exception is logged instead of propagating to the caller.
        try
        {
            if (!mWaitLoadAssetDict.ContainsKey(pAssetPath))
            {
                return;
            }

            AssetObject _assetObject = mWaitLoadAssetDict[pAssetPath];
            mWaitLoadAssetDict.Remove(pAssetPath);

            if (_assetObject != null)
            {
                _assetObject.Release();
            }
        }
        catch (Exception ex)
        {
            Debug.LogError("RemoveWaitLoadAsset of " + pAssetPath + ", ex=" + ex);
        }
    }

    public bool AssetInWaiting(string pAssetPath)
    {
        return mWaitLoadAssetDict.ContainsKey(pAssetPath);
    }

    public void PringMsg()
    {
        // Uses GUILayout, so it only works when called from an OnGUI pass.
        GUILayout.Label("WaitingLoadAssetCount = " + mWaitLoadAssetDict.Count);
    }

    public void ResourceAsync(string pPath, ResourceLoadHandle pHandle, object[] pArgs)
    {        
        m_ResourceLoad.ResourceAsync(pPath, pHandle, pArgs);
    } 
}
