using UnityEngine;

// <summary>
// 此类用来提供界面关闭的时候，取消界面此时加载的asset. 只能执行一次.执行太多次后果自负.
// 
// 执行方法：
// 		一般此类用在界面里面，在需要加载asset的地方做如下调用.
// 		1. 创建本类对象，然后保留引用.
// 		2. 调用 AssetLoader.Load(this,"待加载文件路径",OnCompleteCallBack)。 OnCompleteCallBack是本界面加载asset完成后的回调函数.
// 		3. 当界面关闭的时候，调用本存储的本类对象.UnEnable()方法.则支持取消此loda的资源加载.
// </summary>
public class AssetWaiting {
	/// <summary>
	/// Handle returned to the caller of LoadAsync; it only cancels the callback and does not stop
	/// the load itself.
	/// </summary>
	private AssetUser mAssetUser;
	
	public AssetWaiting(AssetUser pAssetUser){
		mAssetUser = pAssetUser;
	}

	public void UnEnable(){
		mAssetUser.UnEnable ();
	}
}
