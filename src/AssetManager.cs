/*
 * Static facade over a lazily created singleton. Async loads, batch steps, unloads and
 * waiting-queue queries are forwarded to an AssetManagerMC that is created and initialised on
 * first access. LoadRightNow and GetFinishLoadAsset do not use AssetManagerMC; they work on the
 * AssetCache singleton directly, keyed by the path AssetDispose.GetNoSuffixPath returns. Results
 * come back as AssetResOut handles holding only a path and a group, which fetch the real object
 * from AssetCache when read. PrepareBatchAsync, AddBatchAsync and StartBatchAsync each forward one
 * batch step, so any ordering between them is enforced inside AssetManagerMC.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssetManager{
	/// <summary>
	/// Set on the first GetInstance call, without locking, and never cleared, so every static
	/// method shares one AssetManagerMC.
	/// </summary>
	private static AssetManager mInstance;

	private AssetManagerMC mAssetManagerMC;

	/// <summary>
	/// The returned AssetWaiting lets the caller switch off the callback later through UnEnable if
	/// the owner goes away before the load finishes.
	/// </summary>
	public static AssetWaiting LoadAsync(object pOwner, string pAssetPath, LoadCallBack pLoadCallBack, int pAssetGroup,params object[] pArgs){
		return GetInstance().mAssetManagerMC.LoadAsync(pOwner, pAssetPath, pLoadCallBack, pAssetGroup, pArgs);
	}

	public static void LoadBatchAsync(List<string> pPathList, int pAssetGroup, LoadBatchCallBack pLoadBatchCallBack, params object[] pArgs){
		GetInstance ().mAssetManagerMC.LoadBatchAsync (pPathList, pAssetGroup, pLoadBatchCallBack, pArgs);
	}

	public static void PrepareBatchAsync(){
		GetInstance ().mAssetManagerMC.PrepareBatchAsync ();
	}

	public static void AddBatchAsync(string pAssetPath, int pAssetGroup){
		GetInstance ().mAssetManagerMC.AddBatchAsync (pAssetPath, pAssetGroup);
	}

	public static void StartBatchAsync(LoadBatchCallBack pLoadBatchCallBack,params object[] pArgs){
		GetInstance ().mAssetManagerMC.StartBatchAsync (pLoadBatchCallBack, pArgs);
	}

	/// <summary>
	/// Unloads the specify pAsset resource.
	/// </summary>
	/// <param name="pAssetPath">P asset path.</param>
	public static void UnLoad(string pAssetPath){
		// Unloads the key exactly as given, then the suffix-stripped key that LoadRightNow caches
		// under; if stripping leaves the path unchanged, the second call is skipped so the same
		// key is not unloaded twice.
		GetInstance ().mAssetManagerMC.UnLoad (pAssetPath);
		string newAssetPath = AssetDispose.GetNoSuffixPath (pAssetPath);
		if (!newAssetPath.Equals (pAssetPath)) {
			GetInstance ().mAssetManagerMC.UnLoad (newAssetPath);
		}
	}

	//加载资源. 同步方式，不推荐使用
	public static AssetResOut LoadRightNow(string pAssetPath,int pAssetGroup){
		// The path is normalised first, so this method reads and writes the cache only under the
		// suffix-stripped key.
		string newAssetPath = AssetDispose.GetNoSuffixPath (pAssetPath);
		// The handle only stores the path and group, so building it before the load is fine: its
		// getters read AssetCache only when called.
		AssetResOut retRes = new AssetResOut (newAssetPath, pAssetGroup); 
		// Resources.Load runs only on a cache miss; on a hit the existing entry keeps its own
		// group, and pAssetGroup only goes into the returned handle.
		if (!AssetCache.GetInstance ().InAssetCache (newAssetPath)) {
			Object lObj = Resources.Load (newAssetPath);
			AssetCache.GetInstance ().AddAssetObject (newAssetPath, lObj, pAssetGroup);
		}
		return retRes;
	}

	/// <summary>
	/// 获取已经加载完自动缓存的资源.一般配合预加载使用.
	/// 返回的对象可能为null!!! 请使用此方法以后调用retRes的真实资源的地方先判断是否存在即可.
	/// 
	/// 注意声音文件为了效率的原因，需要直接使用本方法加载.
	/// 
	/// 原理:调用此方法时，首先会判断此丢不丢的资源是否被缓存。如果缓存则直接返回。如果木有则去发出一个同步加载文件的请求.并且不会把此资
	///      源缓存，交给GC去处理
	/// </summary>
	/// <param name="pAssetPath">P asset path.</param>
	public static AssetResOut GetFinishLoadAsset(string pAssetPath){
		// The raw path is tried first and the stripped path only on a miss, so the handle uses
		// whichever key the cache may hold; nothing is loaded here.
		if (!AssetCache.GetInstance ().InAssetCache (pAssetPath)) {
			pAssetPath = AssetDispose.GetNoSuffixPath (pAssetPath);
		}
		// The group comes from the cache entry for the chosen key, so the caller does not need to
		// know which group loaded it.
		int lAssetGroup = AssetCache.GetInstance().GetAssetGroup(pAssetPath);
		return new AssetResOut (pAssetPath, lAssetGroup);
	}
	
	public static void UnloadGroup(int pAssetGroup){
		GetInstance ().mAssetManagerMC.UnloadGroup (pAssetGroup);
	}

	/// <summary>
	/// Unloads all not user asset.
	/// </summary>
	public static void UnloadAllNotUserAsset(){
		// Same as UnloadGroup(AssetGroup.AutoFree).
		GetInstance ().mAssetManagerMC.UnloadGroup (AssetGroup.AutoFree);
	}
	
	/// <summary>
	/// 从异步加载的等待队列中删除.
	/// (该函数正常情况使用不到，封装出来为了容错)
	/// </summary>
	/// <param name="pAssetPath">P asset path.</param>
	public static void RemoveWaitLoadAsset(string pAssetPath){
		GetInstance ().mAssetManagerMC.RemoveWaitLoadAsset (pAssetPath);
	}
	
	/// <summary>
	/// Assets the in waiting.
	/// </summary>
	/// <returns><c>true</c>, if in waiting was assetted, <c>false</c> otherwise.</returns>
	/// <param name="pAssetPath">File name.</param>
	public static bool AssetInWaiting(string pAssetPath){
		return GetInstance ().mAssetManagerMC.AssetInWaiting (pAssetPath);
	}
	
	/// <summary>
	/// Prints the message.
	/// </summary>
	public static void PringMsg(){
		GetInstance ().mAssetManagerMC.PringMsg ();
	}

	public static void  ResourceAsync(string pPath,ResourceLoadHandle pHandle, params object[] pArgs){
		GetInstance ().mAssetManagerMC.ResourceAsync (pPath, pHandle, pArgs);
	}

	/// <summary>
	/// Creates the instance and runs Init on first use; later calls return the same instance.
	/// </summary>
	private static AssetManager GetInstance(){
		if (mInstance == null) {
			mInstance = new AssetManager ();
			mInstance.Init();
		}
		return mInstance;
	}

	private void Init(){
		mAssetManagerMC = new AssetManagerMC ();
		mAssetManagerMC.Init ();
	}
}
