/*
 * Gives a structure health that drops through ApplyDamage while it is damageable, firing OnDamaged
 * on each hit. Start rebuilds health from the inspector value and scales it by the current
 * difficulty, which also fixes MaxHealth. When health reaches zero it marks itself destroyed,
 * fires OnDestroyedByDamage, spawns an optional pooled explosion and drop pod, adds score and
 * optionally a kill, then destroys MainObject. Damage is ignored when IsDamagable is false or
 * after destruction.
 */
using PathologicalGames;
using UnityEngine;
using UnityEngine.Events;

public class DamagableStructure : MonoBehaviour, IDamagable
{
    public Transform MainObject;
    public bool isDamagable = false;
    public bool Destroyed { get; private set; }
    public float Health;
    public float MaxHealth { get; private set; }
    public int PointsOnKill;
    public GameObject ExplosionEffect;
    public GameObject DropPodSpawn;

    public bool AddToKillCounter = true;

    //Events
    public UnityEvent OnDamaged;
    public UnityEvent OnDestroyedByDamage;

    /// <summary>
    /// Explicit interface property backed by the same public event field, so assigning through the
    /// interface replaces it.
    /// </summary>
    UnityEvent IDamagable.OnDestroyedByDamage
    {
        get
        {
            return OnDestroyedByDamage;
        }

        set
        {
            OnDestroyedByDamage = value;
        }
    }

    /// <summary>
    /// Holds the inspector health from Awake so Start rebuilds Health from it, discarding any
    /// change made between the two calls.
    /// </summary>
    private float LastHealth;

    void Awake()
    {
        LastHealth = Health;
    }

    private void Start()
    {
        Health = LastHealth;
        // For example, 100 health with an enemy health factor of 1.5 becomes 150, which also
        // becomes MaxHealth.
        Health = DifficultyFactor.CalculateHealth(Health);
        MaxHealth = Health;
        Destroyed = false;
    }

    public void ApplyDamage(float amount)
    {
        if (Destroyed) return;
        if (IsDamagable == false) return;

        if (Health > 0)
        {
            // Health can go below zero; overkill damage is not clamped.
            Health -= amount;

            if (OnDamaged != null)
                OnDamaged.Invoke();

            if (Health <= 0)
            {
                //Destroy this object  
                Destroyed = true;
                // Destroyed is set before the events fire, so a handler that deals more damage
                // returns at the first guard instead of triggering a second death.
                if (OnDestroyedByDamage != null)
                    OnDestroyedByDamage.Invoke();

                if (ExplosionEffect)
                {
                    // Explosions come from the pool named Explosions, which must exist in
                    // PoolManager.
                    PoolManager.Pools["Explosions"].Spawn(ExplosionEffect.transform, transform.position, Quaternion.identity);
                }
                if (DropPodSpawn)
                {
                    Instantiate(DropPodSpawn, transform.position, Quaternion.identity);
                }

                Manager.Instance.GameScore.AddScore(PointsOnKill);
                if (AddToKillCounter)
                Manager.Instance.EnemiesKilled++;
                DestroyObject();
            }
        }
    }

    public virtual void DestroyObject()
    {
        // Without MainObject only an error is logged, though score and kill count have already
        // been applied.
        if (MainObject == null)
        {
            Debug.LogError("Can't destroy object since there is no way to tell what is the head parent, please specify one!");
            return;
        }

        Destroy(MainObject.gameObject);
    }

    public bool IsDamagable
    {
        get
        {
            return isDamagable;
        }

        set
        {
            isDamagable = value;
        }
    }
}
