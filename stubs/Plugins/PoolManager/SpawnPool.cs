// Stand-in for PoolManager (third-party pooling kit, PathologicalGames): SpawnPool, spawns copies of prefabs and reuses the despawned ones.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        /// <summary>
        /// The name the pool is found by in PoolManager.Pools; empty means the GameObject's name.
        /// </summary>
        public string poolName = "";

        /// <summary>
        /// The prefabs the pool knows from the start (the inspector's list; a prefab placeholder binds
        /// them), found in prefabs by their names.
        /// </summary>
        public List<Transform> prefabList = new List<Transform>();

        public Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();

        readonly Dictionary<Transform, Transform> m_PrefabOf = new Dictionary<Transform, Transform>();
        readonly Dictionary<Transform, List<Transform>> m_Despawned = new Dictionary<Transform, List<Transform>>();

        void Awake()
        {
            if (string.IsNullOrEmpty(poolName))
            {
                poolName = gameObject.name.Replace("(Clone)", "");
            }
            for (int i = 0; i < prefabList.Count; i++)
            {
                if (prefabList[i] != null)
                {
                    prefabs[prefabList[i].name] = prefabList[i];
                }
            }
            PoolManager.Pools.Add(this);
        }

        void OnDestroy()
        {
            PoolManager.Pools.Remove(this);
        }

        public Transform Spawn(Transform prefab)
        {
            return Spawn(prefab, transform);
        }

        /// <summary>
        /// An active copy of prefab under parent: a despawned one when there is one, else a new copy.
        /// </summary>
        public Transform Spawn(Transform prefab, Transform parent)
        {
            prefabs[prefab.name] = prefab;
            List<Transform> free;
            if (!m_Despawned.TryGetValue(prefab, out free))
            {
                free = new List<Transform>();
                m_Despawned[prefab] = free;
            }

            Transform inst = null;
            while (inst == null && free.Count > 0)
            {
                inst = free[free.Count - 1];
                free.RemoveAt(free.Count - 1);
            }
            if (inst == null)
            {
                inst = Object.Instantiate(prefab.gameObject).transform;
                m_PrefabOf[inst] = prefab;
            }
            inst.parent = parent;
            inst.gameObject.SetActive(true);
            return inst;
        }

        /// <summary>
        /// Deactivates a copy this pool spawned and keeps it under the pool for the next Spawn.
        /// </summary>
        public void Despawn(Transform instance)
        {
            Transform prefab;
            if (instance == null || !m_PrefabOf.TryGetValue(instance, out prefab))
            {
                Debug.LogWarning("SpawnPool " + poolName + ": not spawned here: " + instance);
                return;
            }
            List<Transform> free = m_Despawned[prefab];
            if (free.Contains(instance))
            {
                return;
            }
            instance.gameObject.SetActive(false);
            instance.parent = transform;
            free.Add(instance);
        }
    }
}
