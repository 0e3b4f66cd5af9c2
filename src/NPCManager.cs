/*
 * Keeps every live NPC in one static instance, keyed by its id. Adding with an existing id
 * replaces the map entry. Deleting removes the entry and releases the NPC's AI and model, and Init
 * deletes all NPCs that remain.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 场景中所有NPC车, 按id管理
/// </summary>
public class NPCManager : ManagerBase
{
    public static NPCManager Instance = new NPCManager();

    private Dictionary<int, NPCObject> m_NpcDict = new Dictionary<int, NPCObject>();

    public override void Init()
    {
        base.Init();
        // Iterates over a copy, because deleting while enumerating the dictionary itself would
        // throw.
        foreach (NPCObject tNpc in GetAllNpc())
        {
            DeleteNpc(tNpc.NpcId);
        }
    }

    public static void AddNpc(NPCObject pNpcObject)
    {
        Instance.m_NpcDict[pNpcObject.NpcId] = pNpcObject;
    }

    public static NPCObject GetNpcObject(int pNpcId)
    {
        NPCObject tNpc = null;
        Instance.m_NpcDict.TryGetValue(pNpcId, out tNpc);
        return tNpc;
    }

    /// <summary>
    /// 返回一份列表, 遍历时可以删除NPC
    /// </summary>
    public static List<NPCObject> GetAllNpc()
    {
        return new List<NPCObject>(Instance.m_NpcDict.Values);
    }

    /// <summary>
    /// 随机一个比赛对手(演员), 没有时返回null
    /// </summary>
    public static NPCObject GetRandomActor()
    {
        List<NPCObject> tActors = GetAllNpc().FindAll(n => n.IsActor);
        if (tActors.Count == 0)
        {
            return null;
        }
        // Random.Range with int bounds excludes the max, so every index from 0 to Count-1 can be
        // chosen.
        return tActors[Random.Range(0, tActors.Count)];
    }

    public static void DeleteNpc(int pNpcId)
    {
        NPCObject tNpc = GetNpcObject(pNpcId);
        if (tNpc == null)
        {
            return;
        }
        // The entry is removed before Release, so a repeated DeleteNpc for the same id stops at
        // the null check and never releases twice.
        Instance.m_NpcDict.Remove(pNpcId);
        tNpc.Release();
    }

    /// <summary>
    /// 超车盒只触发一次
    /// </summary>
    public static void HideOverTake(GameObject pOverTakeBox)
    {
        pOverTakeBox.SetActive(false);
    }

    public static void Puase(bool pIsPuase)
    {
        foreach (NPCObject tNpc in Instance.m_NpcDict.Values)
        {
            tNpc.Puase(pIsPuase);
        }
    }
}
