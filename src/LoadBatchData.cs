/*
 * One queued batch: its asset list, which AssetLoading consumes from the front, plus a progress
 * callback and the arguments passed back to it.
 */
using System.Collections.Generic;

public class LoadBatchData
{
    public object[] mArgs;
    public LoadBatchCallBack loadBatchCallBack;
    public List<AssetObject> waitingLoadList;

    public LoadBatchData(LoadBatchCallBack pLoadBatchCallBack, List<AssetObject> pWaitingLoadList, object[] pArgs)
    {
        mArgs = pArgs;
        loadBatchCallBack = pLoadBatchCallBack;
        waitingLoadList = pWaitingLoadList;
    }

    public void NoticeCallBack(float pProgress)
    {
        // A batch without a callback still loads; progress reports are simply dropped.
        if (loadBatchCallBack == null)
        {
            return;
        }

        loadBatchCallBack(pProgress, mArgs);
    }
}
