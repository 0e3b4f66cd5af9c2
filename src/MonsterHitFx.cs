/*
 * Plays a monster's visual effects. One hit effect is loaded on first use from the Effect table
 * and then restarted in place on later hits. It is parented to HitFxPoint and kept at local z 0.
 * The kill and low-HP effects each use an FxLoder that is created on the first call. Later calls
 * are ignored once that loader exists.
 */
using UnityEngine;

public class MonsterHitFx 
{
	private Transform m_HitFxPoint;//命中粒子特效点
	private Transform[] m_FirePoint; //射击点位
	private GameObject m_HitFx;
	private FxLoder m_KillFxLoader;
	private FxLoder m_LessHpFxLoader;
	
	public MonsterHitFx()
	{
	}

	public Transform HitFxPoint
	{
		get
		{
			return m_HitFxPoint;
		}
		set
		{
			m_HitFxPoint = value;
		}
	}

	public Transform[] FirePiont
	{
		get
		{
			return m_FirePoint;
		}
		set
		{
			m_FirePoint= value;
		}
	}

	public GameObject HitFx
	{
		get
		{
			return m_HitFx;
		}
		set
		{
			m_HitFx= value;
		}
	}

	public FxLoder KillFxLoader
	{
		get
		{
			return m_KillFxLoader;
		}
		set
		{
			m_KillFxLoader= value;
		}
	}

	//播放被击特效
	public void PlayHitFx(int fxId, Vector3 position)
	{
		if(m_HitFx != null)
		{
			// Turning the effect off and on restarts it rather than letting it keep running.
			m_HitFx.SetActive(false);
			m_HitFx.SetActive(true);
			m_HitFx.transform.position = position;
			// The hit lands at the world point but is pushed back onto the parent's local z = 0
			// plane.
			m_HitFx.transform.localPosition = 
				new Vector3(m_HitFx.transform.localPosition.x, m_HitFx.transform.localPosition.y, 0);
		}
		else
		{
			// A fxId of 0 means there is no effect to load.
			if(fxId == 0)
			{
				return;
			}
			string resName = CsvTable<Effect>.GetRow(fxId).AssetPath;
			AssetManager.LoadAsync(this,resName,FinishLoad,AssetGroup.SceneElement,position);
		}
	}

	public void FinishLoad (AssetResOut pAssetResout, params object[] pArgs)
	{
		// Hits during the load start more loads; only the first one done creates the effect.
		if(m_HitFx != null)
		{
			return;
		}
		m_HitFx = pAssetResout.CreateGameObject();
		Vector3 pos = (Vector3)pArgs[0];

		if(m_HitFxPoint)
		{
			m_HitFx.transform.parent = m_HitFxPoint;
		}
		else
		{
			// Without a HitFxPoint, the loaded effect is destroyed, so the next hit loads it
			// again.
			MonoBehaviour.Destroy(m_HitFx);
			return;
		}
		m_HitFx.transform.position = pos;

		m_HitFx.transform.localScale = Vector3.one;
		m_HitFx.transform.localRotation = Quaternion.Euler(Vector3.zero);
		m_HitFx.transform.localPosition = 
			new Vector3(m_HitFx.transform.localPosition.x, m_HitFx.transform.localPosition.y, 0);
	}

	//停止被击特效
	public void StopHitFx()
	{
		if(HitFx != null)
		{
			m_HitFx.SetActive(false);
		}
	}

	//NPC死亡特效
	public void PlayKillFx(int fxId, Transform parent, float time)
	{
		// The loader is stored even if the load produces nothing, so one monster gets at most one
		// kill effect.
		if(m_KillFxLoader == null)
		{
			m_KillFxLoader = new FxLoder();
			KillFxLoader.LoadFx(fxId, parent, time);
		}
	}

	public void PlayKillFx(int fxId, Transform parent)
	{
		if(m_KillFxLoader == null)
		{
			m_KillFxLoader = new FxLoder();
			KillFxLoader.LoadFx(fxId, parent);
		}
	}


	public void PlayLessHpFx(int fxId, Transform parent)
	{
		// Like the kill effect, the low-HP effect loads at most once per instance.
		if(m_LessHpFxLoader == null)
		{
			m_LessHpFxLoader = new FxLoder();
			m_LessHpFxLoader.LoadFx(fxId, parent);
		}
	}
}
