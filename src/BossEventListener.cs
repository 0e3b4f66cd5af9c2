/*
 * Base boss listener. Init subscribes six named events on the shared BossEventNotificationCenter
 * and records each pair so that ClearEventHandler can unsubscribe them. The handlers show and feed
 * the boss life bar and stop or resume player shooting. OnReady is the only handler that fetches
 * LifeBar, so it must run before the others use it.
 */
using UnityEngine;
using System.Collections.Generic;


public class BossEventListener : MonoBehaviour
{

	private BossEventNotificationCenter center;
	private Dictionary<string, MyEventHandler> handlers;
	public LifeBar LifeBar;


	public void Init()
	{
		// A new dictionary is made here, so recorded pairs from an earlier Init are lost, but
		// their subscriptions on the center stay.
		handlers = new Dictionary<string, MyEventHandler>();
		center = BossEventNotificationCenter.GetInstance();

		AddEventHandler("OnReady", OnReady);
		AddEventHandler("OnEnterFinish", OnEnterFinish);
		AddEventHandler("OnLeave", OnLeave);
		AddEventHandler("OnHurt", OnHurt);
		AddEventHandler("OnDie", OnDie);
		AddEventHandler("OnSetData", OnSetData);
	}
	public virtual void Start()
	{
	}

	public void ClearEventHandler()
	{
		foreach(KeyValuePair<string, MyEventHandler> pair in handlers)
		{
			center.RemoveEventHandler(pair.Key, pair.Value);
		}
	}

	public void AddEventHandler(string name, MyEventHandler handler)
	{
		center.AddEventHandler(name, handler);
		// The center is subscribed before Dictionary.Add, so a duplicate name throws only after
		// the handler is already attached.
		handlers.Add(name, handler);
	}
	

	public virtual void OnReady(object sender , EventArgsData e)
	{
		CameraEffectMgr.Instance.Show(CameraEffect.Warning);
		ShootManager.Instance.StopPlayerShoot(Save.GetWeaponSaveData().CurrentId);	// 停止玩家射击 继续瞄准

		//拿到血条
		LifeBar = UIManager.GetUI<UIGame>().bossHP;
	}

	public virtual void OnEnterFinish(object sender , EventArgsData e)
	{
		LifeBar.gameObject.SetActive(true);
		ShootManager.Instance.ContinuePlayerShoot(Save.GetWeaponSaveData().CurrentId);	// 继续玩家射击 
	}

	public virtual void OnSetData(object sender , EventArgsData e)
	{
		// Args[0] must be a boxed int, or the unboxing cast throws.
		int totalhp = (int)e.Args[0];
		
		LifeBar.Begin(totalhp, 1);
		// Damage of 0 only redraws the bar at the new total, for example 500/500.
		LifeBar.TakeDamage(0); // 刷新hp
	}

	public virtual void OnHurt(object sender , EventArgsData e)
	{	
		int damage = (int)e.Args[0];
		LifeBar.TakeDamage(damage);
	}

	public virtual void OnLeave(object sender , EventArgsData e)
	{
		ShootManager.Instance.StopPlayerShoot(Save.GetWeaponSaveData().CurrentId);

		// Args[0] is cast as MonsterObject; a null value only skips the HUD below.
		MonsterObject monster = (MonsterObject)e.Args[0];

		//播放HUD
		List<RaceMissileType> missileList = new List<RaceMissileType>(){RaceMissileType.Weak, RaceMissileType.Goodbye};
		if(monster != null)
			HUDRoot.Instance.PlayList(missileList, 2, monster.gameObject.transform);

		LifeBar.gameObject.SetActive(false);
	}

	public virtual void OnDie(object sender , EventArgsData e)
	{
		//隐藏血条
		LifeBar.gameObject.SetActive(false);
	}

}
