/*
 * MonoBehaviour queue of LoadData requests. Each ResourceAsync call starts its load immediately. A
 * single DoLoad coroutine checks the head of the queue every 0.2 seconds, notifying and removing
 * it once done, and stops when the queue is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResourceLoad : MonoBehaviour {
	private bool m_InLoad;

	private List<LoadData> m_LoadDataList;
	
	/// <summary>
	/// ResourceAsync needs Start to have run first, because the queue is only created here.
	/// </summary>
	void Start () {
		m_LoadDataList = new List<LoadData> ();
	}
	
	public void ResourceAsync(string pPath,ResourceLoadHandle pHandle,object[] pArgs){
		
		m_LoadDataList.Add (new LoadData (pPath, pHandle, pArgs));

		// m_InLoad keeps a single DoLoad coroutine running; new requests join the list it is
		// already draining.
		if (!m_InLoad) {
			StartCoroutine("DoLoad");
		}
	}

	IEnumerator DoLoad(){
		m_InLoad = true;

		LoadData ld = null;
		while (m_LoadDataList.Count > 0) {
			ld = m_LoadDataList [0];

			// Only the head is checked, so completions are delivered in request order, at most one
			// per tick; three loads that are already done get notified about 0.2 s apart.
			if (ld.FinishLoad()) {

				m_LoadDataList.RemoveAt (0);

				ld.NoticeFinishLoad();
			}

			yield return new WaitForSeconds(0.2f);
		}

		m_InLoad = false;
	}
}
