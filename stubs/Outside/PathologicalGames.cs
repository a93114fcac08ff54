// Replacement for PathologicalGames' PoolManager (an asset-store pooling library): SpawnPools
// register by poolName, Spawn reuses a despawned copy of a prefab or instantiates one, and
// OnSpawned and OnDespawned go to the object by SendMessage.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";

        readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
        readonly List<Transform> spawned = new List<Transform>();
        readonly List<Transform> despawned = new List<Transform>();

        void Awake()
        {
            PoolManager.Pools[poolName] = this;
        }

        void OnDestroy()
        {
            if (PoolManager.Pools.TryGetValue(poolName, out SpawnPool pool) && pool == this)
                PoolManager.Pools.Remove(poolName);
        }

        /// <summary>
        /// Unlike PoolManager, whose prefab pools offer preloading, instance limits and culling, a
        /// prefab here has no such settings: a despawned copy of it is reused first, else a new one
        /// is instantiated.
        /// </summary>
        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            despawned.RemoveAll(t => t == null);
            Transform instance = despawned.Find(t => prefabOf[t] == prefab);
            if (instance != null)
            {
                despawned.Remove(instance);
                instance.position = pos;
                instance.rotation = rot;
            }
            else
            {
                instance = Instantiate(prefab, pos, rot);
                instance.parent = transform;
                prefabOf[instance] = prefab;
            }
            spawned.Add(instance);
            instance.gameObject.SetActive(true);
            instance.gameObject.SendMessage("OnSpawned");
            return instance;
        }

        public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot)
        {
            return Spawn(prefab.transform, pos, rot);
        }

        public bool IsSpawned(Transform instance)
        {
            return instance != null && spawned.Contains(instance);
        }

        public void Despawn(Transform instance)
        {
            if (!spawned.Remove(instance))
                return;
            instance.gameObject.SendMessage("OnDespawned");
            instance.gameObject.SetActive(false);
            despawned.Add(instance);
        }
    }
}
