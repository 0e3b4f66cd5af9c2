/*
 * Holds the single current PlayerObject behind a static Instance and exposes static calls that
 * forward input, pause, overtake checks and buff changes to it; most of them return quietly when
 * there is no player. ResetPlayer creates the player on first use, and ClearPlayer releases it and
 * stops the run.
 */
using UnityEngine;

public class PlayerManager : ManagerBase
{
	private PlayerObject m_CurPlayerObject;
	public static float playerSpeed = 0f;
	public static PlayerManager Instance = new PlayerManager();

	//返回当前玩家
	public static PlayerObject GetPlayer()
	{
		return Instance.m_CurPlayerObject;
	}

	//重置玩家
	public static void ResetPlayer()
	{
		if(Instance.m_CurPlayerObject == null)
		{
			Instance.m_CurPlayerObject = new PlayerObject();
		}
		// Resetting also starts PlayerRun and zeroes drift tracking, so a new run carries no drift
		// over.
		Instance.m_CurPlayerObject.ResetPlayer(null);
        PlayerRun.StartRun();

		//重置漂移计时器
		PlayerDrift.ReStart();

		LoadProgress.AddProgress(1f, 0.1f);
	}

	//处理玩家横向移动
	public static void EnterHorMove(MoveType pMoveType)
	{
		if(Instance.m_CurPlayerObject == null)
		{
			return;
		}
		Instance.m_CurPlayerObject.DownLeftRight(pMoveType);
	}

	public static void LevelHorMove(MoveType pMoveType)
	{
		if(Instance.m_CurPlayerObject == null)
		{
			return;
		}

		Instance.m_CurPlayerObject.UpLeftRight(pMoveType);
	}
	
	public static void StopDrift()
	{
		GetPlayer().StopDrift();
	}

	//清除自己
	public static void ClearPlayer()
	{
		if(Instance.m_CurPlayerObject != null)
		{
			Instance.m_CurPlayerObject.Release();
		}
		Instance.m_CurPlayerObject = null;
        PlayerRun.StopRun();
	}

    public static void Puase(bool pIsPuase)
    {
        if(Instance.m_CurPlayerObject == null)
        {
            return;
        }

        Instance.m_CurPlayerObject.Puase(pIsPuase);
    }

	public override void Init()
	{
		EventManager.RegisterEvent(EventKey.BuffStart, OnBuffChange);
		EventManager.RegisterEvent(EventKey.BuffEnd, OnBuffChange);
	}

	/// <summary>
	/// Init must run for buff events to reach the player. Buff start and buff end share this
	/// handler, which takes the first argument as a BuffInfo or uses a fresh BuffInfo when none is
	/// given.
	/// </summary>
	private void OnBuffChange(object[] pArgs)
	{
		BuffInfo tInfo = null;
		if(pArgs != null && pArgs.Length > 0)
		{
			tInfo = (BuffInfo)pArgs[0];
		}
		else
		{
			tInfo = new BuffInfo();
		}
		if(GetPlayer() != null)
		{
			GetPlayer().ChangeMoveBuff(tInfo);
		}
	}

	public static void CheckOverTake()
    {
		if(Instance.m_CurPlayerObject == null)
        {
            return;
        }
		Instance.m_CurPlayerObject.CheckOverTake();
    }
}
