/*
 * Drives the player's Animator. LoadAnimator must run first: it finds or adds an Animator on the
 * given object and gives it the controller loaded from Resources at "Animator/Player", and the
 * Play and Stop methods then use that Animator without a null check. Each Play method fires one
 * trigger. When it is given a handler, it stores the handler, its arguments and a state name, and
 * starts a timer from AnimTimerMgr that receives the Animator, that name, 0.9 and the handler.
 * Friction is a bool parameter set and cleared by a separate pair of calls.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class PlayerAnimator : MonoBehaviour
{
	private Animator m_Animator;
	private string m_AnimName;

	private bool m_isCheck;
	private TimerEndHandle m_Handle;
	private object[] m_Args;

	private void Start()
	{
		m_isCheck = false;
	}

	public void LoadAnimator(GameObject animatorObject)
	{
		string controllerPath = "Animator/Player";
		m_Animator = animatorObject.GetComponent<Animator>();
		// Both branches assign the same controller; an Animator is only added when none exists.
		if(m_Animator == null)
		{
			m_Animator = animatorObject.AddComponent<Animator>();
			m_Animator.runtimeAnimatorController = Resources.Load(controllerPath) as RuntimeAnimatorController;
		}
		else
		{
			m_Animator.runtimeAnimatorController = Resources.Load(controllerPath) as RuntimeAnimatorController;
		}
	}

	public void SetIsApplyRootMotion(bool isApply)
	{
		if(m_Animator != null)
		{
			m_Animator.applyRootMotion = isApply;
		}
	}

	private void SetCallBack(TimerEndHandle handle, object[] args, string animName)
	{
		m_Handle = handle;
		m_Args = args;
		m_AnimName = animName;
		m_isCheck = true;
		GameObject timerObj = AnimTimerMgr.CreateTimer();
		timerObj.GetComponent<AnimTimer>().StartTimer(m_Animator, m_AnimName, 0.9f, m_Handle, m_Args);
	}

	public void PlayFrictionAnim()
	{
		m_Animator.SetBool("friction",true);
	}

	public void StopFrictionAnim()
	{
		m_Animator.SetBool("friction",false);
	}

	/// <summary>
	/// The state name passed to the timer differs from the trigger name, and a null handler fires
	/// the trigger without starting any timer.
	/// </summary>
	public void PlayTurnAnim(TimerEndHandle handle, params object[] args)
	{
		m_Animator.SetTrigger("turn");
		if(handle != null)
		{
			SetCallBack(handle, args, "car_Collision");
		}
	}

	public void PlayHitInNoramlAnim(TimerEndHandle handle, params object[] args)
	{
		m_Animator.SetTrigger("hit");
		if(handle != null)
		{
			SetCallBack(handle, args, "HitInNormal");
		}
	}

	public void PlayHitInWarAnim(TimerEndHandle handle, params object[] args)
	{
		m_Animator.SetTrigger("hitInWar");
		if(handle != null)
		{
			SetCallBack(handle, args, "HitInWar");
		}
	}

	public void PlayRotateAnim(TimerEndHandle handle, params object[] args)
	{			
		m_Animator.SetTrigger("rotate");
		if(handle != null)
		{
			SetCallBack(handle, args, "car_Rotation");
		}
	}

	public void PlayJumpAnim(TimerEndHandle handle, params object[] args)
	{
		m_Animator.SetTrigger("jump");
		if(handle != null)
		{
			SetCallBack(handle, args, "CarJumpAnim");
		}
	}
}
