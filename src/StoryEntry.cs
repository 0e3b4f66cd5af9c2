/*
 * Attaches this button to a level's name widget, offset by relative, and plays a bounce scale
 * tween in; a null node plays the tween back, or hides the button if no tween exists yet.
 */
using UnityEngine;

/// <summary>
/// 剧情按钮表现逻辑，控制其动画。并且在达成条件后游戏玩家剧情。
/// </summary>
public class StoryEntry : MonoBehaviour {
	public UIButton btn;
	public UILabel lbName;
	public Vector2 relative;

	Transform trans;
	TweenScale scale;

	// Unity函数
	void Awake(){
		if (btn == null)
			btn = GetComponent<UIButton>();

		if (trans == null)
			trans = transform;

		// Running OnDisable here starts the button hidden and at local origin.
		OnDisable();
	}

	public float popupDuration = 1;

	public bool isVisible {
		get { return gameObject.activeSelf; }
		set { gameObject.SetActive(value); }
	}
	
	public void Show(UIWidget node){
		
		if (node != null){
			if (trans == null)
				trans = btn.transform;

			trans.parent = node.transform;
			// E.g. pivotOffset.y 0.5 and height 40 give dy 20, placing the button 20 units below
			// relative.
			float dy = node.pivotOffset.y * node.height;
			trans.localPosition = relative - Vector2.up * dy;
			
			isVisible= true;

			if (scale == null){
				scale = TweenScale.Begin(gameObject, 1f, Vector3.one);
				scale.method = UITweener.Method.BounceIn;
			}
			scale.PlayForward();

			string name = RaceLevel.Need.name;
			if (string.IsNullOrEmpty(name))
				name = "瞎逼逼吧~";
			lbName.text = name;
		}
		else
        {
			if (scale != null){
				scale.PlayReverse();
			}
			else {
				OnDisable();
			}
		}
	}

	public void OnDisable() {
		if (isVisible){
			isVisible= false;
			trans.localPosition = Vector3.zero;
		}
	}
}
