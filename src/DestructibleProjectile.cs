/*
 * A pooled projectile that reacts when it touches a collider on layer 8. It spawns a pooled hit
 * explosion, damages any IDamagable on that collider, and then returns itself to its pool or is
 * destroyed. OnSpawned and OnDespawned pass those messages on to inspector events.
 */
using UnityEngine;
using UnityEngine.Events;

public class DestructibleProjectile : MonoBehaviour {


	public float DamageAmount;
	public string PoolName = "Projectiles";

	public UnityEvent OnSpawnedEvent;
	public UnityEvent OnDeSpawnedEvent;
	public GameObject OnHitExplosion;

	void OnSpawned()
	{
		if(OnSpawnedEvent != null)
			OnSpawnedEvent.Invoke();
	}

	void OnDespawned()
	{
		if(OnDeSpawnedEvent != null)
			OnDeSpawnedEvent.Invoke();
	}

	public void OnTriggerEnter(Collider other)
	{
		
		if(other.gameObject.layer == 8)
		{
			IDamagable obj = other.GetComponent<IDamagable>();
			if(OnHitExplosion)
			{
				PathologicalGames.PoolManager.Pools["Explosions"].Spawn(OnHitExplosion.transform, transform.position, Quaternion.identity);
			}
			if(obj != null)
				obj.ApplyDamage(DamageAmount);
			
			// Uses Destroy when the object was not spawned by the pool named in PoolName.
			if(PathologicalGames.PoolManager.Pools[PoolName].IsSpawned(transform))
				PathologicalGames.PoolManager.Pools[PoolName].Despawn(transform);
			else
				Destroy(this.gameObject);
		}
	}
}
