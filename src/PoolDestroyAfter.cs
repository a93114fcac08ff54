/*
 * Removes a pooled object Seconds after the pool spawns it, and cancels that timer if it is
 * despawned first. Removal can spawn an explosion from the "Explosions" pool. It then despawns the
 * object to the named pool, or destroys it when the pool does not hold it.
 */
using UnityEngine;

public class PoolDestroyAfter : MonoBehaviour {

    public Transform PoolMainObject;
    public string PoolName = "Enemy";
    public float Seconds = 5f;
    public GameObject ExplosionEffectWhenDestroyed;

	void OnSpawned () {
        Invoke("DestroyObject", Seconds);
    }

    void OnDespawned ()
    {
        // Cancels the pending timer so a reused instance is not removed by a timer left from its
        // previous spawn.
        CancelInvoke("DestroyObject");
    }

    public void DestroyObject()
    {
        
        if (ExplosionEffectWhenDestroyed)
        {
            PathologicalGames.PoolManager.Pools["Explosions"].Spawn(ExplosionEffectWhenDestroyed.transform, transform.position, Quaternion.identity);
        }

        // Tries PoolMainObject first, then this transform. It falls back to Destroy only when
        // neither is currently spawned in the named pool.
        if (PathologicalGames.PoolManager.Pools[PoolName].IsSpawned (PoolMainObject)) {	
			PathologicalGames.PoolManager.Pools[PoolName].Despawn(PoolMainObject);
		}else if (PathologicalGames.PoolManager.Pools[PoolName].IsSpawned (transform)) {	
			PathologicalGames.PoolManager.Pools[PoolName].Despawn(transform);
        }
		else
        {
            Destroy(PoolMainObject.gameObject);
        }
    }
}
