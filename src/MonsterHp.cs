/*
 * Shows a monster's overhead HP bar only around hits. Start instantiates the bar hidden under this
 * transform and starts a poll every 0.05 seconds. Each ShowHpProgessBar call fills the bar and
 * marks the monster as hurt. Once that flag clears, the poll hides the bar.
 */
using UnityEngine;
using System.Collections;

public class MonsterHp : MonoBehaviour 
{
	public MonsterObject monsterObject;
	private GameObject hpProgressBar;
	private UIProgressBar uiProgressBar;
	private bool m_isHurt;

	// Use this for initialization
	void Start () 
	{
		LoadHpProgessBar();
		StartCoroutine(CheckHpProgessBar());
	}

	/// <summary>
	/// 载入怪物头顶血槽
	/// </summary>
	private void LoadHpProgessBar()
	{
		// The prefab is loaded from Resources at "UI/Game/CarHp" and placed at the local origin
		// with unit scale.
		hpProgressBar = (GameObject.Instantiate(Resources.Load("UI/Game/CarHp"))) as GameObject;
		hpProgressBar.transform.parent = transform;
		hpProgressBar.transform.localPosition = Vector3.zero;
		hpProgressBar.transform.localScale = Vector3.one;

		if (hpProgressBar == null)
		{
			Debug.LogError("Load CarHp Failed！");
			return;
		}
		
		uiProgressBar = hpProgressBar.GetComponentInChildren<UIProgressBar>();
		hpProgressBar.SetActive(false);
	}

	/// <summary>
	/// 显示怪物头顶血槽
	/// </summary>
	public void ShowHpProgessBar()
	{
		if(hpProgressBar)
		{
			hpProgressBar.SetActive(true);

			// The float cast avoids integer division; for example HP 30 of MaxHP 120 gives 0.25.
			float progress = (monsterObject.HP / (float)monsterObject.MaxHP);
			uiProgressBar.value = progress;
			// DoHideHpProgessBar clears m_isHurt a second after the last hit, and the check then
			// hides the bar.
			m_isHurt = true;
			// The coroutine is stopped by name before starting again, so repeated hits restart the
			// one-second window instead of stacking timers.
			StopCoroutine("DoHideHpProgessBar");
			StartCoroutine("DoHideHpProgessBar");
		}
	}

	public void HideHpProgessBar()
	{
		if(hpProgressBar)
		{
			hpProgressBar.SetActive(false);
		}
	}

	IEnumerator DoHideHpProgessBar()
	{
		yield return new WaitForSeconds(1);
		m_isHurt = false;
	}

	public IEnumerator CheckHpProgessBar()
	{
		while(true)
		{
			if(!m_isHurt)
			{
				HideHpProgessBar();
			}
			yield return new WaitForSeconds(0.05f);
		}		
	}
}
