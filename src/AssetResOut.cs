/*
 * Lightweight handle that pairs an asset path with its group. Each getter looks the path up in the
 * AssetCache singleton at call time, so the handle holds no asset itself and reflects whatever the
 * cache contains when it is read.
 */
using UnityEngine;

public class AssetResOut {

	public int assetGroup;

	public string assetPath;

	public AssetResOut(string pAssetPath,int pAssetGroup){
		assetPath = pAssetPath;
		assetGroup = pAssetGroup;
	}

	public GameObject CreateGameObject(){
		return AssetCache.GetInstance ().CreateGameObject (assetPath);
	}
	
	public T GetObject<T>()where T:Object
	{
		return AssetCache.GetInstance().GetObject<T>(assetPath);
	}
	
	public Texture GetTexture(){
		return AssetCache.GetInstance ().GetTexture (assetPath);
	}
	
	public AudioClip GetAudioClip(){
		return AssetCache.GetInstance().GetAudioClip(assetPath);
	}

	public string GetText(){
		return AssetCache.GetInstance().GetText(assetPath);
	}
}
