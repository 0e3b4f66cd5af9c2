/*
 * Turns horizontal drags, or a jump to one level, into a factor from 0 to 1 that UpdateScroll
 * hands to two HScroll objects, one on the background sprite and one on the level container. Awake
 * sets the background offset; RecaculateLevels, run from OnChangeChapter, sets the level offset,
 * firstX and isFit, which OnDrag and JumpToLv then read.
 */
using UnityEngine;
using Holoville.HOTween;

public class MapScroll : MonoBehaviour {
    UIPanel panel;
    UIBasicSprite back; 

	public Transform levels;

	HScroll backScroll;
	HScroll lvScroll;

	public float dragPx = 400;

	float dragOffset = 0;
	bool isFit = false;

	public int levelWidth = 50;

	void Awake(){
		back = GetComponent<UIBasicSprite>();
		panel = NGUITools.FindInParents<UIPanel>(gameObject);
		// 计算常态下的边界位置，与固定不变的父窗口做比较
		int length = back.width - (int) panel.width;
		if (backScroll == null)
			backScroll = new HScroll(back.transform);

		// E.g. a 1600-wide background in a 1136-wide panel gives length 464 and offset -464.
		backScroll.offset = -length;
	}

	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	public static void PrintVector(Vector3 value){
		Debug.Log(string.Format("x={0},y={1},z={2}", value.x, value.y, value.z));
	}
	
	BetterList<Transform> childs;
	float firstX;
	void RecaculateLevels(){
		if (childs == null)
			childs = new BetterList<Transform>();
		else
			childs.Clear();

		for (int i = 0; i < levels.childCount; i ++){
			Transform child = levels.GetChild(i);
			if (child != null && NGUITools.GetActive(child.gameObject))
				childs.Add(child);
		}
		
		float lMin = float.MaxValue;
		float lMax = float.MinValue;
		int pos = 0;
		for (int i = 0; i < childs.size; i ++){
			Vector3 localP = childs[i].localPosition;
			if (localP.x < lMin){
				lMin = localP.x;
				pos = i;
			}

			if (localP.x > lMax)
				lMax = localP.x;
		}
		firstX = childs[pos].localPosition.x;

		// firstX equals lMin, so width is lMax + levelWidth: levels at x 100, 400 and 1300 with
		// levelWidth 50 give 1350, and a 1136-wide panel gives offset -214.
		float width = lMax - lMin + firstX + levelWidth;
		int length = (int) (width - panel.width);
		isFit = length <= 0;
		if (!isFit){
			if (lvScroll == null)
				lvScroll = new HScroll(levels);

			lvScroll.offset = -length;
		}

		// Also runs when the levels now fit, so an lvScroll left from a wider chapter is reset as
		// well.
		if (lvScroll != null)
			lvScroll.Reset();
	}

	public void OnChangeChapter(){
		dragOffset = 0;
		backScroll.Reset();
		RecaculateLevels();
	}

	void OnDrag(Vector2 delta){
		if (isFit)
			return;

		dragOffset += delta.x;
		// dragOffset stays in [-dragPx, 0], so factor runs from 0 to 1 over one drag of dragPx pixels.
		dragOffset = Mathf.Clamp(dragOffset, -dragPx, 0);

		// E.g. dragPx 400 and a total drag of -100 give factor 0.25.
		float factor = Mathf.Abs(dragOffset)/dragPx;

		UpdateScroll(factor);
	}

	void UpdateScroll(float factor)
    {
		backScroll.Update(factor);

		if (lvScroll != null)
			lvScroll.Update(factor);
	}


	public void JumpToLv(Transform level){
		if (!isFit)
        {
			float left = level.localPosition.x;
			bool isActivity = (left + levelWidth) <= panel.width; // 处于活动范围
			if (!isActivity){
				// E.g. left 700, firstX 100 and offset -214 give dragOffset -600, factor 1, then
				// dragOffset -400, so later drags continue from the end.
				dragOffset = -(left - firstX);
				// lvScroll is non-null here, because isFit false means RecaculateLevels created
				// it. A level near the end stops the map at its end, and dragOffset goes back to drag pixels.
				float factor = Mathf.Min(Mathf.Abs(dragOffset)/-lvScroll.offset, 1f);
				dragOffset = -factor * dragPx;
				// 滑动
				UpdateScroll(factor);
			}
		}
	}

	public void Reflesh(){
	}


}
