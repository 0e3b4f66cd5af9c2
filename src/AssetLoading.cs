/*
 * Loads assets one at a time from two queues: single assets and batches. At most one of the two
 * coroutines runs, since each start check requires both flags to be clear. When one queue drains,
 * it tries to start the other. Each asset is skipped when CanLoad says it is no longer waiting or
 * is already cached; otherwise it is downloaded, then async-loaded, with the frame yielded until
 * done. Init must run before anything is queued.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AssetLoading : MonoBehaviour
{
	private bool mInLoading;
    private bool mInLoadingBatch;
    //容量和带宽有限，只能顺序加载
    private List<AssetObject> mWaitingLoadList;
    private List<LoadBatchData> mWaitingBatchList;

    public void Init()
    {
        mWaitingLoadList = new List<AssetObject>();
        mWaitingBatchList = new List<LoadBatchData>();
    }

    public void AddLoadAsset(AssetObject pAssetObject, bool pLoadFirst = false)
    {
        if (!pLoadFirst)
        {
            mWaitingLoadList.Add(pAssetObject);
        }
        else
        {
            // pLoadFirst puts the asset at the head, so it loads next, but not before an asset
            // already in progress.
            mWaitingLoadList.Insert(0, pAssetObject);
        }
        TryStartLoadAsset();
    }

    public void AddLoadBatch(LoadBatchCallBack pLoadBatchCallBack, List<AssetObject> pWaitingLoadList, object[] pArgs)
    {
        mWaitingBatchList.Add(new LoadBatchData(pLoadBatchCallBack, pWaitingLoadList, pArgs));
        TryStartLoadBatch();
    }

    //开始加载资源
    private void TryStartLoadAsset()
    {
        if (mWaitingLoadList.Count <= 0)
        {
            return;
        }

        // If a coroutine is already running, nothing starts; the running DoLoadAsset loop rechecks
        // Count and picks up the new entry.
        if (!mInLoading && !mInLoadingBatch)
        {
            StartCoroutine("DoLoadAsset");
        }
    }

    private void TryStartLoadBatch()
    {
        if (mWaitingBatchList.Count <= 0)
        {
            return;
        }

        if (!mInLoadingBatch && !mInLoading)
        {
            StartCoroutine("DoLoadBatch");
        }
    }

    IEnumerator DoLoadAsset()
    {
        mInLoading = true;

        while (mWaitingLoadList.Count > 0)
        {
            AssetObject _assetObject = mWaitingLoadList[0];
            mWaitingLoadList.RemoveAt(0);

            if (!CanLoad(_assetObject.assetPath))
            {
                continue;
            }

            WWW _assetWWW = _assetObject.StartDown();
            yield return _assetWWW;

            // A download error is only logged; StartLoadAsync and FinishLoadAsync still run for
            // that asset.
            if (_assetWWW.error != null)
            {
                Debug.LogWarning("can not load asset:" + _assetObject.assetPath);
            }

            _assetObject.StartLoadAsync();
            while (!_assetObject.IsFinishLoadAsync())
            {
                yield return null;
            }

            _assetObject.FinishLoadAsync();       
        }

        // Once single assets are drained, the batch queue gets its turn.
        mInLoading = false;

        TryStartLoadBatch();
    }

    IEnumerator DoLoadBatch()
    {
        mInLoadingBatch = true;

        while (mWaitingBatchList.Count > 0)
        {
            LoadBatchData _loadBatchData = mWaitingBatchList[0];
            mWaitingBatchList.RemoveAt(0);

            int _index = 0;
            // Float count makes _index / _maxCount a float division.
            float _maxCount = _loadBatchData.waitingLoadList.Count;
            // An empty batch reports full progress right away and the inner loop is skipped.
            if (_loadBatchData.waitingLoadList.Count <= 0)
            {
                _loadBatchData.NoticeCallBack(1);
            }

            while (_loadBatchData.waitingLoadList.Count > 0)
            {
                // Counted before the skip check so skipped assets still advance progress; example
                // with 4 assets: reports 0.25, 0.5, 0.75, 1. Skipped assets report too, so a batch
                // whose last asset is skipped still reports 1.
                _index++;
                AssetObject _assetObject = _loadBatchData.waitingLoadList[0];
                _loadBatchData.waitingLoadList.RemoveAt(0);

                if (!CanLoad(_assetObject.assetPath))
                {
                    _loadBatchData.NoticeCallBack(_index / _maxCount);
                    continue;
                }

                WWW _assetWWW = _assetObject.StartDown();
                yield return _assetWWW;

                if (_assetWWW.error != null)
                {
                    Debug.LogWarning("can not load asset:" + _assetObject.assetPath);
                }

                _assetObject.StartLoadAsync();
                while (!_assetObject.IsFinishLoadAsync())
                {
                    yield return null;
                }

                _assetObject.FinishLoadAsync();
                _loadBatchData.NoticeCallBack(_index / _maxCount);
            }
        }

        // Once batches are drained, any single assets queued meanwhile get their turn.
        mInLoadingBatch = false;

        TryStartLoadAsset();
    }

    private bool CanLoad(string pAssetPath)
    {
        // Only paths still registered as waiting with AssetManager and not yet in AssetCache are
        // loaded.
        if (!AssetManager.AssetInWaiting(pAssetPath))
        {
            return false;
        }

        if (AssetCache.GetInstance().InAssetCache(pAssetPath))
        {
            return false;
        }

        return true;
    }
}
