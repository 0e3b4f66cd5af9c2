/*
 * Holds one scene's lightmap textures and the first slot they take in the shared lightmap array.
 * The textures are loaded on demand from MappingConfig.ScenePath plus the scene name.
 * GetLightMapCount must run before AddToLightMap, which copies the textures into consecutive slots
 * and then drops them.
 */
using UnityEngine;

public class MappingItem
{
	/// <summary>
	/// First slot of this scene in LightmapSettings.lightmaps; set by AddToLightMap.
	/// </summary>
	private int m_Index;
	private string m_SceneName;
	private Texture2D[] m_TextureList;


	public MappingItem(string pSceneName)
	{
		m_SceneName = pSceneName;
	}


	public int GetLightMapCount()
	{
		if(m_TextureList == null)
		{
			m_TextureList = Resources.LoadAll<Texture2D>(MappingConfig.ScenePath + m_SceneName);
		}

		return m_TextureList.Length;
	}


	public int GetMappingIndex()
	{
		return m_Index;
	}


	// 添加到纹理列表.
	public void AddToLightMap(ref int pIndex, ref LightmapData[] pLightmapDatas)
	{
		if(m_TextureList.Length <= 0)
		{
			return;
		}

		m_Index = pIndex;
		foreach(Texture2D tTextrue in m_TextureList)
		{
			LightmapData tMapData = new LightmapData();
			tMapData.lightmapFar = tTextrue;
			// Advances the caller's index: starting at 2 with three textures fills slots 2 to 4
			// and leaves pIndex at 5.
			pLightmapDatas[pIndex++] = tMapData;
		}

		// Cleared, so the next GetLightMapCount reloads the textures from Resources.
		m_TextureList = null;
	}
}
