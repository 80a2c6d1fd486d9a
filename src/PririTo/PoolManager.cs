using System.Collections.Generic;
using UnityEngine;

namespace PririTo
{
    /// <summary>
    /// Named pools of clones of a prefab. Instances leave a pool only by being destroyed (callers
    /// Destroy them or hand them to AutoDestroyCom), so each Spawn makes a clone; Dispose destroys
    /// the instances still alive and drops the pool.
    /// </summary>
    public class PoolManager : Singleton<PoolManager>
    {
        class Pool
        {
            public GameObject prefab;
            public int max;
            public List<GameObject> objs = new List<GameObject>();
        }

        Dictionary<string, Pool> m_pools = new Dictionary<string, Pool>();
        Transform m_root;

        public bool HasPool(string name)
        {
            return m_pools.ContainsKey(name);
        }

        /// <summary>
        /// max caps the live instances (the oldest goes when a new one is spawned); -1 is no cap.
        /// </summary>
        public void AddPool(string name, GameObject prefab, int max = -1)
        {
            m_pools[name] = new Pool { prefab = prefab, max = max };
        }

        /// <summary>
        /// The clone comes back inactive, so its Awake runs when the caller activates it in place.
        /// </summary>
        public Transform Spawn(string name)
        {
            Pool pool = m_pools[name];
            pool.objs.RemoveAll(o => o == null);
            if (pool.max > -1 && pool.objs.Count >= pool.max)
            {
                GameObject.Destroy(pool.objs[0]);
                pool.objs.RemoveAt(0);
            }
            GameObject go = GameObject.Instantiate(pool.prefab, GetRoot());
            go.SetActive(false);
            pool.objs.Add(go);
            return go.transform;
        }

        public void Dispose(string name)
        {
            Pool pool;
            if (!m_pools.TryGetValue(name, out pool))
            {
                return;
            }
            for (int i = 0; i < pool.objs.Count; i++)
            {
                if (pool.objs[i] != null)
                {
                    GameObject.Destroy(pool.objs[i]);
                }
            }
            m_pools.Remove(name);
        }

        // Inactive holder, so a fresh clone stays asleep until the caller has placed it.
        Transform GetRoot()
        {
            if (m_root == null)
            {
                GameObject go = new GameObject("PoolManager");
                go.SetActive(false);
                GameObject.DontDestroyOnLoad(go);
                m_root = go.transform;
            }
            return m_root;
        }
    }
}
