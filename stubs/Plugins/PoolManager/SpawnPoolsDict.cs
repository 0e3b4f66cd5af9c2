// Stand-in for PoolManager (third-party pooling kit, PathologicalGames): SpawnPoolsDict, the pools by name.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> m_Pools = new Dictionary<string, SpawnPool>();

        /// <summary>
        /// The pool of that name; a new empty one is made when there is none yet (or it was destroyed).
        /// </summary>
        public SpawnPool this[string poolName]
        {
            get
            {
                SpawnPool pool;
                if (m_Pools.TryGetValue(poolName, out pool) && pool != null)
                {
                    return pool;
                }
                return Create(poolName);
            }
        }

        /// <summary>
        /// A new pool on a new GameObject named poolName (the pool joins the list in its Awake).
        /// </summary>
        public SpawnPool Create(string poolName)
        {
            return new GameObject(poolName).AddComponent<SpawnPool>();
        }

        internal void Add(SpawnPool pool)
        {
            m_Pools[pool.poolName] = pool;
        }

        internal void Remove(SpawnPool pool)
        {
            SpawnPool known;
            if (m_Pools.TryGetValue(pool.poolName, out known) && known == pool)
            {
                m_Pools.Remove(pool.poolName);
            }
        }
    }
}
