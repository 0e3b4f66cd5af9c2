/*
 * Merges several scenes' lightmaps into one LightmapSettings array and shifts renderer lightmap
 * indices to match. ClearLightMap must run first, because it creates the scene dictionary and
 * clears the current lightmaps. Scenes are then registered by name, and ResetLightMap lays out
 * their textures back to back in dictionary order. SetMapIndex then offsets a loaded object's
 * baked renderers by the first slot of its scene.
 */
using UnityEngine;
using System.Collections.Generic;
using MyMesh;
public class MappingMgr
{
	private Dictionary<string, MappingItem> m_MappingDict;
	private static readonly MappingMgr m_Instance = new MappingMgr();
	public static void ClearLightMap()
	{
        m_Instance._CreateLightMap();
	}

	public static void AddSceneLightMap(string pSceneName)
	{
        m_Instance._AddSceneLightMap(pSceneName);
	}

	public static void ResetLightMap()
	{
        m_Instance._ResetLightMap();
	}

	public static void SetMapIndex(GameObject pGameObject)
	{
        m_Instance._SetMapIndex(pGameObject);
	}
	private void _CreateLightMap()
	{
		LightmapSettings.lightmaps = null;
		if(m_MappingDict != null)
		{
			m_MappingDict.Clear();
		}
		else
		{
			m_MappingDict = new Dictionary<string, MappingItem>();
		}
	}

	private void _AddSceneLightMap(string pSceneName)
	{
		// Registering a scene twice keeps the existing item.
		if(m_MappingDict.ContainsKey(pSceneName))
		{
			return;
		}

		m_MappingDict[pSceneName] = new MappingItem(pSceneName);
	}

	private void _ResetLightMap()
	{
		int tLightMapCount = 0;
		foreach(MappingItem tItem in m_MappingDict.Values)
		{
			tLightMapCount += tItem.GetLightMapCount();
		}

		// If no scene has any textures, lightmaps stay as ClearLightMap left them (null).
		if(tLightMapCount <= 0)
		{
			return;
		}

		// There are two passes: the first sizes the array from the counts, and the second fills
		// it, reusing the count as the write index. For example, scenes with 2 and 3 textures give
		// an array of 5, filled at slots 0–1 and 2–4.
		LightmapData[] tLightMapDatas = new LightmapData[tLightMapCount];
		tLightMapCount = 0;
		foreach(MappingItem tItem in m_MappingDict.Values)
		{
			tItem.AddToLightMap(ref tLightMapCount, ref tLightMapDatas);
		}

		LightmapSettings.lightmaps = tLightMapDatas;
	}

	private void _SetMapIndex(GameObject pGameObject)
	{
		if(pGameObject == null)
		{
			return;
		}

		// The scene name is the part of the object name before the first '_', so the name must
		// contain '_'; "Track01_root" maps to "Track01".
		int tSplitIndex = pGameObject.name.IndexOf('_');
		string tMappingName = pGameObject.name.Substring(0, tSplitIndex);
		MappingItem tMappingItem = null;
		// Objects whose scene was not registered are left unchanged.
		if(!m_MappingDict.TryGetValue(tMappingName, out tMappingItem))
		{
			return;
		}

		_SetMapIndexOf(pGameObject, tMappingItem.GetMappingIndex());
	}

	/// <summary>
	/// Applies the offset to this object and, recursively, to all of its descendants.
	/// </summary>
	private void _SetMapIndexOf(GameObject pGameObject, int pMapIndex)
	{
		if(pGameObject == null)
		{
			return;
		}


		if(pGameObject.GetComponent<Renderer>() != null && pGameObject.GetComponent<Renderer>().lightmapIndex >= 0)
        {
			// Adds the scene's base slot to each baked index, so a renderer at 1 in a scene
			// starting at 2 ends up at 3; an unbaked renderer (-1) keeps its index.
			pGameObject.GetComponent<Renderer>().lightmapIndex += pMapIndex;
        }

		int tChildCount = pGameObject.transform.childCount;
		for(int i = 0; i < tChildCount; i++)
		{
			_SetMapIndexOf(pGameObject.transform.GetChild(i).gameObject, pMapIndex);
		}
	}
}
