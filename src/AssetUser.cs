/*
 * One pending load request: owner hash, path, group, callback and extra arguments.
 * NoticUserFinishLoad passes an AssetResOut to the callback at most once and then disables itself.
 * A repeat notification, or one after UnEnable (reached through AssetWaiting), returns without
 * calling anything.
 */
using UnityEngine;

public class AssetUser {
	private bool mEnable = true;

	private int mAssetGroup;

	private int mOwnerHashCode;

	private string mAssetPath;

	private object[] mArgs;
	
	private LoadCallBack mLoadCallBack;
	
	public AssetUser(int pOwnerHashCode,string pAssetPath,LoadCallBack pLoadCallBack,int pAssetGroup,params object[] pArgs)
	{
		mArgs = pArgs;
		mAssetPath = pAssetPath;
		mAssetGroup = pAssetGroup;
		mOwnerHashCode = pOwnerHashCode;
		mLoadCallBack = pLoadCallBack;
	}
	
	public string assetPath{
		get{
			return mAssetPath;
		}
	}
	
	public int assetGroup{
		get{
			return mAssetGroup;
		}
	}
	
	public int ownerHashCode{
		get{
			return mOwnerHashCode;
		}
	}
	
	public void UnEnable(){
		mEnable = false;
		// Dropping the arguments and the callback releases the owner's references as soon as the
		// request is cancelled or delivered.
		mArgs = null;
		mLoadCallBack = null;
	}
	
	public void NoticUserFinishLoad(){
		if (!mEnable || mLoadCallBack == null) {
			return;
		}
		mLoadCallBack (new AssetResOut(mAssetPath, mAssetGroup), mArgs);
		
		UnEnable ();
	}
}
