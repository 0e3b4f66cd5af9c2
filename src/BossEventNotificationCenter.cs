/*
 * Lazily created singleton that routes the six boss events by name. Its constructor stores each
 * private event in eventTable under the name listeners subscribe with. AddEventNotificationCenter
 * spawns a "BossEventListener" GameObject carrying either the Camion or the Hummer listener and
 * calls its Init to subscribe. RemoveEventNotificationCenter destroys that object.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
public class BossEventNotificationCenter : INotificationCenter
{
	private static BossEventNotificationCenter singleton;
	
	private BossEventNotificationCenter()
	{
		eventTable["OnReady"] = OnReady;
		eventTable["OnEnterFinish"] = OnEnterFinish;
		eventTable["OnLeave"] = OnLeave;
		eventTable["OnHurt"] = OnHurt;
		eventTable["OnDie"] = OnDie;
		eventTable["OnSetData"] = OnSetData;
	}

   
	UnityEngine.GameObject Listener;


	//声明事件
	private event MyEventHandler OnReady;
	private event MyEventHandler OnEnterFinish;
	private event MyEventHandler OnLeave;
	private event MyEventHandler OnHurt;
	private event MyEventHandler OnDie;
	private event MyEventHandler OnSetData;
	

	public static BossEventNotificationCenter GetInstance()
	{
		if (singleton == null)
		{
			singleton = new BossEventNotificationCenter();
		}
		return singleton;
	}

	public void AddEventNotificationCenter(BossListenerType listenerType)
	{
		// A second call replaces the stored reference, so Remove then destroys only the newest
		// listener.
		Listener = new GameObject("BossEventListener");
		if(listenerType == BossListenerType.CAMION)
			Listener.AddComponent<CamionEventListener>().Init();
		else
			Listener.AddComponent<HummerEventListener>().Init();
	}

	public void RemoveEventNotificationCenter()
	{
		GameObject.Destroy(Listener);
	}

	public bool isExistListener()
	{
		// This uses Unity's overloaded null check, so a destroyed Listener counts as absent.
		return Listener != null;
	}


}
