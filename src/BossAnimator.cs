/*
 * Drives a boss model's wall-door animator and its two weapon animators. FindAnimator must run
 * first: it reads the door Animator from the model root, looks up the left and right "wuqi" weapon
 * children, and hides them. PlayBaseAnimation then fires the door trigger, and PlayWeaponAnimation
 * shows the weapons and fires their trigger. Each play method starts a one-second AnimTimer that
 * later calls the handler it was given.
 */
using UnityEngine;

public class BossAnimator : MonsterAnimator 
{

	public Animator m_DoorAnimator; //墙壁门动画
	public Animator[] m_WeaponAnimator;//武器动画

	private Transform[] m_Weapon;

	// Use this for initialization
	public override void Start () 
	{
		base.Start();
	}
	
	// Update is called once per frame
	public override void Update () 
	{
		base.Update();
	}

	/// <summary>
	/// Both arrays always have two slots, with index 0 for left and 1 for right. A weapon child
	/// that is missing leaves its slot null, and every later use checks for that.
	/// </summary>
	public void FindAnimator(Transform model)
	{
		m_DoorAnimator = model.GetComponent<Animator>();
		if(m_DoorAnimator == null)
		{
			Debug.LogError("DoorAnimator is null");
		}

		m_WeaponAnimator = new Animator[2];
		m_Weapon = new Transform[2];

		m_Weapon[0] = model.FindChild("WeaponL/wuqi");
		if(m_Weapon[0])
		{
			m_WeaponAnimator[0] = m_Weapon[0].GetComponent<Animator>();
			if(m_WeaponAnimator[0] == null)
			{
				Debug.LogError("WeaponLAnimator is null");
			}			
		}

		m_Weapon[1] = model.FindChild("WeaponR/wuqi");
		if(m_Weapon[1])
		{
			m_WeaponAnimator[1] = m_Weapon[1].GetComponent<Animator>();
			if(m_WeaponAnimator[1] == null)
			{
				Debug.LogError("WeaponRAnimator is null");
			}			
		}

		//隐藏武器
		if(m_Weapon[0])
			m_Weapon[0].gameObject.SetActive(false);
		if(m_Weapon[1])
			m_Weapon[1].gameObject.SetActive(false);
	}

	//播放开门动画
	public void PlayBaseAnimation(TimerEndHandle pHandle, params object[] pArgs)
	{
		m_DoorAnimator.SetTrigger("OpenDoor");
		GameObject timer = AnimTimerMgr.CreateTimer();
		timer.GetComponent<AnimTimer>().StartTimer(m_DoorAnimator,"OpenDoor",1f,pHandle,pArgs);
	}

	//播放武器动画
	public void PlayWeaponAnimation(TimerEndHandle pHandle, params object[] pArgs)
	{
		for(int i = 0; i < m_WeaponAnimator.Length; i ++)
		{
			if(m_Weapon[i])
				m_Weapon[i].gameObject.SetActive(true);
			if(m_WeaponAnimator[i])
				m_WeaponAnimator[i].SetTrigger("OpenWeapon");

			// Only the right weapon (i == 1) starts a timer, so the handler is called once, not
			// once per weapon.
			if(i == 1)
			{
				GameObject timer = AnimTimerMgr.CreateTimer();
				timer.GetComponent<AnimTimer>().StartTimer(m_WeaponAnimator[i],"Boss_camionWeapon",1f,pHandle,pArgs);
			}
		}
	}
}
