/*
 * Base of a timed buff. Init stores the id and duration and spawns a GameObject tagged "BuffTimer"
 * that carries a BuffTimer component. OnBuffStart shows the hint, registers the buff with
 * BuffManager, refreshes its data and raises EventKey.BuffStart. OnBuffEnd unregisters the buff,
 * refreshes the data, destroys the timer object and the effect, and raises the same key again. The
 * effect prefab loads asynchronously, so m_isEnd lets FinishLoad discard an effect that arrives
 * after the buff has ended.
 */
using UnityEngine;

public class BuffBase {

    private int m_iId;//策划用表数据.配置技能ID

    private float m_cBuffTime;//改buff持续时间.默认 由配置给,但是信标那样的技能是要更改这个,例如 刚被加速的时候时间不确定,以加速时间为准.

    private BuffTimer m_cBuffTimer;//buff计时器,特殊buff以后可以自定义timer

    private GameObject m_FxObj;//身体火焰特效

    /// <summary>
    /// Set false on start and true on end; FinishLoad reads it to destroy an effect that finished
    /// loading too late.
    /// </summary>
    private bool m_isEnd;//1.ondestroy的时间,在oncollision的时间后，但是目前orgue造成的下降不至是在oncollision被销毁的，会比较出问题，所以建立该变量，以后有更好的方法就替换。

	public BuffBase(){
	}

    public void Init(int id,float time)
    {
        m_iId = id;
        m_cBuffTime = time;

        CreateBuffTimer();
    }

    public int Id
    {
        get { return m_iId; }
    }

    public BuffTimer BuffTimer
    {
        get { return m_cBuffTimer; }
    }

    public float BuffTime
    {
        get { return m_cBuffTime; }
    }

    private void CreateBuffTimer()
    {
        // A new scene object is created for each Init; BuffEventEnd destroys it.
        GameObject obj = new GameObject();
        obj.tag = "BuffTimer";
        obj.name = "BuffTimer_" + Id;
        m_cBuffTimer = obj.AddComponent<BuffTimer>();
    }


	public virtual void OnBuffStart(){
        m_isEnd = false;

        BuffHintPresent.instance.Show(m_iId, BuffTime, 0f);//显示BUFF特效.

        BuffTimeStart();//执行时间控制.

        BuffEventStart();//执行buff组件效果.在时间事件开始后，在事件管理发布事件开始之前.
    }

    private void BuffTimeStart()
    {
        //记录buffer
        BuffManager.Instnace.AddBuff(m_iId, this);
        //更新数据
        BuffManager.Instnace.UpradeBuffInfo();
    }

    private void BuffEventStart()
    {
        //发布事件.播放特效
        EventManager.TriggerEvent(EventKey.BuffStart, false, BuffManager.Instnace.GetBuffInfo());
    }


	public virtual void OnBuffEnd(){
        m_isEnd = true;

        BuffTimeEnd();

        BuffEventEnd();
	}

    private void BuffEventEnd()
    {
		if (BuffTimer) {
            GameObject.Destroy(BuffTimer.gameObject);
        }
		DestroyFx ();

        // Runs after BuffTimeEnd has removed this buff and refreshed the data, so listeners
        // receive info that no longer includes it.
        EventManager.TriggerEvent(EventKey.BuffStart, false, BuffManager.Instnace.GetBuffInfo());
    }

    private void BuffTimeEnd()
    {
        //移除buff
        BuffManager.Instnace.RemoveBuff(m_iId, this);
        //更新数据
        BuffManager.Instnace.UpradeBuffInfo();
    }

    public virtual void PlayFx()
    {
		int effId = CsvTable<Buff>.GetRow (Id).FxId;
		// A FxId of 0 in the Buff row means no effect is configured, so nothing is loaded.
		if (effId == 0) {
						return;
				}

		string assetPath = CsvTable < Effect >.GetRow (effId).AssetPath;
		AssetManager.LoadAsync (this, assetPath, FinishLoad, AssetGroup.SceneElement);
    }

	private void FinishLoad(AssetResOut pAssetResout,params object[] pArgs){

		m_FxObj = pAssetResout.CreateGameObject ();
		// The effect is parented under the player's mesh with an identity local transform, so it
		// follows the model from its origin.
		m_FxObj.transform.parent = PlayerManager.GetPlayer().MeshModel.transform;
		m_FxObj.transform.localPosition = Vector3.zero;
		m_FxObj.transform.localScale = Vector3.one;
		m_FxObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
		
		// If OnBuffEnd already ran while loading, the freshly built effect is destroyed
		// immediately so it does not outlive the buff.
		if (m_isEnd)
		{
			GameObject.Destroy(m_FxObj);
		}
	}

    /// <summary>
    /// 特殊技能结束的时候可以立刻销毁特效【比如盾被撞碎的时候】
    /// </summary>
    public void DestroyFx()
    {
        if (m_FxObj)
        {
            GameObject.Destroy(m_FxObj);
        }
    }

    public void PlayAudio()
    {
        int audioId = CsvTable<Buff>.GetRow(Id).Sound;
        AudioManager.Instance.PlayAudio(audioId, -1);
    }

	public virtual void Excute(){
		// Runs the table-driven action for this buff id; DataBuff uses this as its entire start.
		EventAction t_EventAction = new EventAction (Id);
		t_EventAction.SetAction ();
		t_EventAction.Excute ();
	}
}
