/*
 * Plays a special entrance for an NPC. Construction flags the NPC with MissileOverTake and swaps
 * its "Mesh" shader to Transparent/Diffuse. The mesh color then flashes from dark red to white. A
 * 3-second Timer calls Complete, which clears the flag, kills the tween, puts back the NPC's own
 * material and destroys the timer. A birth effect is also loaded asynchronously from Effect row
 * 1003.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class SpNPC
{
	private Shader m_RepShader;
	private Material m_CurMat;
	private Transform m_MatTrans;
	private Tweener m_Teweener;
	private GameObject m_TimerObj;

	private float m_Time = 0.2f;
	private string m_Shader = "Transparent/Diffuse";
	public SpNPC(NPCObject pNpcObj)
	{
		pNpcObj.MissileOverTake = true;
		ReplaceShader(pNpcObj.NpcModel);

		//抵消速度
		pNpcObj.ReduceCurSpeed(0);

		m_TimerObj = TimerManager.CreateTimer();
		TimerEndHandle handle = new TimerEndHandle(Complete);
		// The NPC object is passed as the timer argument, so Complete reads it as pArgs[0].
		m_TimerObj.GetComponent<Timer>().StartTimer(3, handle, pNpcObj);

		string resName = CsvTable<Effect>.GetRow(1003).AssetPath;
		AssetManager.LoadAsync(this, resName, FinishBirthFx, AssetGroup.SceneElement);
	}

	private void ReplaceShader(GameObject pCarModel)
	{
		// If the model has no "Mesh" child, m_MatTrans stays null, so no tween is created and
		// FinishBirthFx does not attach the birth effect.
		m_MatTrans = ToolDispose.GetChild(pCarModel.transform,"Mesh");

		if(m_MatTrans)
		{
			m_RepShader =  Shader.Find(m_Shader);
			m_MatTrans.GetComponent<Renderer>().material.shader = m_RepShader;

			ChangeColor(m_MatTrans,new Color(0.3f,0.0f, 0.0f, 1.0f),new Color (1.0f, 1.0f, 1.0f, 1.0f),m_Time);
		}
	}

	private void ChangeColor(Transform pTrans,Color pStart,Color pEnd,float pAnimTime)
	{

		pTrans.GetComponent<Renderer>().material.color= pStart;

		// Fifteen yoyo loops of 0.2 s give 15 × 0.2 = 3.0 s, matching the 3-second timer in the
		// constructor.
		m_Teweener = HOTween.To(pTrans.GetComponent<Renderer>().material,pAnimTime,
		                        new TweenParms().Prop("color",pEnd).AutoKill(true).Ease(EaseType.EaseInCubic).Loops(15,LoopType.Yoyo));
	}

	private void Complete(params object[] pArgs)
	{
		NPCObject npcObj = (NPCObject)pArgs[0];
		if(npcObj != null)
		{
			npcObj.MissileOverTake = false;
		}
		if(m_Teweener != null)
		{
			m_Teweener.Kill();
		}
		
		//reduction shader
		if(m_MatTrans)
		{	
			// This replaces the material rather than the shader, so the color left by the tween is
			// dropped too.
			m_MatTrans.GetComponent<Renderer>().material = npcObj.NpcMat;
		}

		if(m_TimerObj)
		{
			// Destroying the timer object here means Complete runs once per SpNPC.
			MonoBehaviour.Destroy(m_TimerObj);
			m_TimerObj = null;
		}
	}

	private void FinishBirthFx(AssetResOut pAssetResout, params object[] pArgs)
	{
		GameObject go = pAssetResout.CreateGameObject();
		if(go != null)
		{
			// The effect is parented to the "Box" sibling of the mesh; without a mesh or that
			// sibling it is not attached but destroyed.
			Transform bodyTrans = m_MatTrans ? ToolDispose.GetChild(m_MatTrans.transform.parent, "Box") : null;
			if(!bodyTrans)
			{
				MonoBehaviour.Destroy(go);
				return;
			}
			go.transform.parent = bodyTrans;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.Euler(0,0,0);
			go.transform.localScale = Vector3.one;
			// EfffectDestroy with DesTime 1.0 is attached so the birth effect has a one-second
			// lifetime.
			go.AddComponent<EfffectDestroy>();
			go.GetComponent<EfffectDestroy>().DesTime = 1.0f;
		}
	}
}
