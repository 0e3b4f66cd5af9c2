using UnityEngine;

/// <summary>
/// Group ids tag cached assets so that a whole group can be unloaded at once; the negative values
/// are reserved.
/// </summary>
public class AssetGroup {

	///<summary>
	/// 在Unload的时候-1组不会被卸掉
	///</summary>
	public const int Forever = -1;
	
	/// <summary>
	/// 在Unload的时候-2组会被卸载
	/// </summary>
	public const int  AutoFree = -2;
	
	/// <summary>
	/// 声音
	/// </summary>
	public const int  Audio = 1;
	
	/// <summary>
	/// 场景元素
	/// </summary>
	public const int  SceneElement = 2;

	/// <summary>
	/// FOA怪物资源
	/// </summary>
	public const int Monster = 3;
}
