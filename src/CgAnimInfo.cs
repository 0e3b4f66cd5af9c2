using UnityEngine;

/// <summary>
/// The object whose Animator plays the steps, the steps, and one handler per step (may be null)
/// called when that step starts.
/// </summary>
public class CgAnimInfo
{
	public GameObject animObj;
	public AniData[] aniDatas;
	public CgEventHandle[] eventHandles;

	public CgAnimInfo(GameObject pAnimObj, AniData[] pAniDatas, CgEventHandle[] pEventHandles)
	{
		animObj = pAnimObj;
		aniDatas = pAniDatas;
		eventHandles = pEventHandles;
	}
}
