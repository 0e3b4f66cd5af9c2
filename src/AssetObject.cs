using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One asset path being loaded: StartDown downloads the file, StartLoadAsync builds the object by its
/// type, FinishLoadAsync puts it in the cache and calls back every user waiting for the path.
/// </summary>
public class AssetObject
{
    private string mAssetPath;
    private int mAssetGroup = AssetGroup.AutoFree;
    private List<AssetUser> mAssetUserList = new List<AssetUser>();

    private WWW mWWW;
    private ResourceRequest mRequest;
    private Object mObject;
    private string mText;
    private bool mHasLoaded;
    private bool mReleased;

    public AssetObject(string pAssetPath)
    {
        mAssetPath = pAssetPath;
    }

    public string assetPath
    {
        get
        {
            return mAssetPath;
        }
    }

    public int assetGroup
    {
        get
        {
            return mAssetGroup;
        }
    }

    public void SetAssetGroup(int pAssetGroup)
    {
        mAssetGroup = pAssetGroup;
    }

    /// <summary>
    /// The asset takes the group of the user added last. A user added after the load, when the
    /// cache has dropped the asset, puts it back and is called at once.
    /// </summary>
    public void AddAssetUser(AssetUser pAssetUser)
    {
        mAssetGroup = pAssetUser.assetGroup;
        if (!mHasLoaded)
        {
            mAssetUserList.Add(pAssetUser);
            return;
        }
        AddToCache();
        pAssetUser.NoticUserFinishLoad();
    }

    public WWW StartDown()
    {
        mWWW = new WWW(AssetDispose.GetFullAssetPath(mAssetPath));
        return mWWW;
    }

    public void StartLoadAsync()
    {
        bool hasFile = mWWW != null && mWWW.error == null;
        switch (AssetDispose.GetAssetType(mAssetPath))
        {
            case AssetType.TEXT:
                mText = hasFile ? AssetDispose.GetTextWithoutBOM(mWWW.bytes) : null;
                break;
            case AssetType.TEXTURE:
                mObject = hasFile ? mWWW.texture : null;
                break;
            case AssetType.AUDIO:
                // 声音: the blank clip of Resources, as AudioManager plays them
                mRequest = Resources.LoadAsync(AssetDispose.GetNoSuffixPath(mAssetPath), typeof(AudioClip));
                break;
            case AssetType.MAT:
                mRequest = Resources.LoadAsync(AssetDispose.GetNoSuffixPath(mAssetPath), typeof(Material));
                break;
            default:
                // 模型和特效: the placeholder prefab in Resources
                mRequest = Resources.LoadAsync(AssetDispose.GetNoSuffixPath(mAssetPath), typeof(GameObject));
                break;
        }
    }

    public bool IsFinishLoadAsync()
    {
        return mRequest == null || mRequest.isDone;
    }

    public void FinishLoadAsync()
    {
        // Removed from the waiting list while downloading: nothing is cached.
        if (mReleased)
        {
            return;
        }
        if (mRequest != null)
        {
            mObject = mRequest.asset;
            mRequest = null;
            if (mObject == null && AssetDispose.GetAssetType(mAssetPath) == AssetType.UNITY3D)
            {
                // No placeholder: a blank model, kept inactive as the template of CreateGameObject.
                GameObject go = new GameObject(AssetDispose.GetAssetName(mAssetPath));
                go.SetActive(false);
                mObject = go;
            }
        }
        if (mWWW != null)
        {
            mWWW.Dispose();
            mWWW = null;
        }
        mHasLoaded = true;
        AddToCache();

        List<AssetUser> userList = mAssetUserList;
        mAssetUserList = new List<AssetUser>();
        foreach (AssetUser user in userList)
        {
            user.NoticUserFinishLoad();
        }
    }

    private void AddToCache()
    {
        if (mObject != null)
        {
            AssetCache.GetInstance().AddAssetObject(mAssetPath, mObject, mAssetGroup);
        }
        else
        {
            AssetCache.GetInstance().AddAssetObject(mAssetPath, mText, mAssetGroup);
        }
    }

    public void Release()
    {
        mReleased = true;
        foreach (AssetUser user in mAssetUserList)
        {
            user.UnEnable();
        }
        mAssetUserList.Clear();
        if (mWWW != null)
        {
            mWWW.Dispose();
            mWWW = null;
        }
        mRequest = null;
        mObject = null;
        mText = null;
    }
}
