/*
 * One Resources.LoadAsync request, started in the constructor, together with the handler and
 * arguments to call when it completes. ResourceLoad polls FinishLoad and then calls
 * NoticeFinishLoad once. That call instantiates the asset and passes the handler a GameObject, or
 * null if nothing was found or the asset is not a GameObject, then clears the references.
 */
using UnityEngine;

public class LoadData{
	public object[] m_Args;

	public string m_Path;

	public ResourceLoadHandle m_Handle;

	public ResourceRequest m_ResourceRequest;

	public LoadData(string pPath,ResourceLoadHandle pHandle, object[] pArgs){
	
		m_Path =  pPath;

		m_Args = pArgs;

		m_Handle = pHandle;

		m_ResourceRequest = Resources.LoadAsync (m_Path);
	}
	
	public bool FinishLoad(){
		if (m_ResourceRequest != null && m_ResourceRequest.isDone) {
			return true;		
		}
		return false;
	}

	private GameObject CreateGameObject(){
		if (m_ResourceRequest.asset == null) {
			Debug.LogError("can not find Road of " + m_Path);
			return null;
		}
		return Object.Instantiate (m_ResourceRequest.asset) as GameObject;
	}

	public void NoticeFinishLoad(){
		GameObject lGameObject = CreateGameObject();
		if (m_Handle != null) {
			m_Handle (lGameObject, m_Args);
		}

		m_Args   = null;
		m_Handle = null;
		// With the request cleared, FinishLoad returns false from here on.
		m_ResourceRequest = null;
	}
}
