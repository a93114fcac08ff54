/*
 * Pooled projectile that, on any trigger contact, spawns the optional explosion from the
 * Explosions pool, damages the touched collider if it has an IDamagable component, and then
 * removes itself.
 */
using PathologicalGames;
using UnityEngine;
using UnityEngine.Events;

public class Projectile : MonoBehaviour {
    public float DamageAmount;
    public GameObject OnHitExplosion;
    public string PoolName = "Projectiles";
    public UnityEvent OnSpawnedEvent;
    public UnityEvent OnDeSpawnedEvent;
    /// <summary>
    /// Called by the pool when it hands this instance out; it only relays to the inspector event.
    /// </summary>
    private void OnSpawned()
    {
        if (OnSpawnedEvent != null)
        {
            OnSpawnedEvent.Invoke();
        }
    }

    private void OnDespawned()
    {
        if (OnDeSpawnedEvent != null)
        {
            OnDeSpawnedEvent.Invoke();
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        var damageable = other.GetComponent<IDamagable>();
        if (OnHitExplosion)
        {
            PoolManager.Pools["Explosions"].Spawn(OnHitExplosion.transform, this.transform.position, Quaternion.identity);
        }


        if (damageable != null)
        {
            damageable.ApplyDamage(DamageAmount);
        }
        // Returns the instance to its own pool when that pool spawned it; otherwise the object was
        // placed some other way and is destroyed.
        if (PoolManager.Pools[PoolName].IsSpawned(transform))
        {
            PoolManager.Pools[PoolName].Despawn(transform);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
