/*
 * Keeps named queues of prefab instances so GameObjects can be reused instead of created each
 * time. Awake builds, for each configured pool, a stretched child root that layout groups ignore,
 * and fills a queue with PooledAmount instances. GetPooledObject dequeues one, or creates an extra
 * instance under that root when the queue is empty. ReturnToPool enqueues the object again and
 * re-parents it. Awake must run before either call, since it creates both dictionaries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Undying
{
    public class GameObjectPooler : MonoBehaviour
    {
        [System.Serializable]
        private class Pool
        {
            public string PoolName;
            public GameObject PooledObject;
            public int PooledAmount;
        }

        [SerializeField] private List<Pool> pools;
        /// <summary>
        /// When true, queued objects are kept inactive and handed-out ones activated; when false,
        /// activation is left to callers.
        /// </summary>
        [SerializeField] private bool autoActiveDeacitve = true;
        private Dictionary<string, Queue<GameObject>> poolDictionary;
        private Dictionary<string, GameObject> poolRoots;

        private void Awake()
        {
            poolDictionary = new Dictionary<string, Queue<GameObject>>();
            poolRoots = new Dictionary<string, GameObject>();

            foreach (Pool pool in pools)
            {
                // Pool names must be unique: a repeated name here silently replaces the root, but
                // poolDictionary.Add below throws.
                poolRoots[pool.PoolName] = new GameObject(pool.PoolName + " Pool");
                poolRoots[pool.PoolName].transform.SetParent(transform, false);

                RectTransform rt = poolRoots[pool.PoolName].AddComponent<RectTransform>();
                LayoutElement ignore = poolRoots[pool.PoolName].AddComponent<LayoutElement>();
                ignore.ignoreLayout = true;
                // Zero insets and sizes with anchors 0 to 1 make the root exactly fill its parent
                // rect.
                rt.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, 0);
                rt.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Right, 0, 0);
                rt.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0, 0);
                rt.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, 0, 0);
                rt.anchorMin = Vector2.zero;
                rt.anchorMax = Vector2.one;

                Queue<GameObject> objectPool = new Queue<GameObject>();
                for (int i = 0; i < pool.PooledAmount; i++)
                {
                    GameObject obj = Instantiate(pool.PooledObject, Vector3.zero, Quaternion.identity, poolRoots[pool.PoolName].transform);
                    obj.name = pool.PoolName + " (Inactive)";

                    if (autoActiveDeacitve)
                    {
                        obj.SetActive(false);
                    }

                    objectPool.Enqueue(obj);
                }

                poolDictionary.Add(pool.PoolName, objectPool);
            }
        }

        /// <summary>
        /// Scans the serialized list linearly and returns null for an unknown name; the new object
        /// enters the queue only if it is later returned.
        /// </summary>
        private GameObject ExtraPoolObject(string poolName)
        {
            for (int i = 0; i < pools.Count; i++)
            {
                if (pools[i].PoolName == poolName)
                {
                    GameObject obj = Instantiate(pools[i].PooledObject, Vector3.zero, Quaternion.identity, poolRoots[poolName].transform);
                    if (autoActiveDeacitve)
                    {
                        obj.SetActive(false);
                    }
                    return obj;
                }
            }

            return default;
        }

        public GameObject GetPooledObject(string poolName)
        {
            if (poolDictionary.TryGetValue(poolName, out Queue<GameObject> queue))
            {
                if (queue.Count > 0)
                {
                    GameObject pooledObject = queue.Dequeue();
                    pooledObject.name = poolName;
                    if (autoActiveDeacitve)
                    {
                        pooledObject.SetActive(true);
                    }
                    return pooledObject;
                }
            }

            // Reached when the name is unknown or its queue is empty; an unknown name ends in the
            // null return below.
            GameObject extraPoolObject = ExtraPoolObject(poolName);
            if (extraPoolObject != null)
            {
                extraPoolObject.name = poolName;
                if (autoActiveDeacitve)
                {
                    extraPoolObject.SetActive(true);
                }
                return extraPoolObject;
            }

            return null;
        }

        /// <summary>
        /// Returns false for an unknown pool name; nothing checks where go came from, so each call
        /// enqueues it once more.
        /// </summary>
        public bool ReturnToPool(GameObject go, string poolName)
        {
            if (poolDictionary.ContainsKey(poolName) == false)
            {
                return false;
            }

            go.name = poolName + " (Inactive)";
            poolDictionary[poolName].Enqueue(go);

            if (autoActiveDeacitve)
            {
                go.SetActive(false);
            }

            // worldPositionStays false keeps the object's local values, so it sits relative to the
            // pool root.
            go.transform.SetParent(poolRoots[poolName].transform, false);
            return true;
        }
    }
}
