/*
 * Fires pooled projectiles at the player on a repeating timer. Start scales damage by difficulty,
 * uses its own transform when no spawn point is set, caches the player and schedules the first
 * Shot after Reload seconds if ShotAtStart is set. Each Shot fires only when the player is within
 * ShotThreshold vertically, sends the projectile straight at the player, and reschedules itself
 * while Loop is true.
 */
using UnityEngine;
using UnityEngine.Events;

public class Cannon : EnemyWeaponBase
{
    public enum Rotations
    {
        RotateAsSpawnPoint,
        RotateTowardsPlayer,
    }

    public GameObject Projectile;
    public Transform SpawnPoint;
    public Rotations SpawnRotation = Rotations.RotateAsSpawnPoint;
    public UnityEvent OnShot;
    public float Damage = 10;
    public float Reload = 1;
    public float ShotThreshold = 1;
    public float ShotSpeed = 1;

    private GameObject Player;

    void Start()
    {
        Damage = DifficultyFactor.CalculateDamage(Damage);

        if (SpawnPoint == null)
        {
            Debug.Log("OBJECT DOES NOT HAVE SPAWN POINT. WILL USE SELF INSTEAD");
            SpawnPoint = transform;
        }

        Player = Manager.Instance.Player;
        if (Player == null)
        {
            Debug.Log("COULD NOT FIND PLAYER. WHAT TO SHOT THEN?");
        }

        if (ShotAtStart)
            Invoke("Shot", Reload);
    }

    public override void Shot()
    {
        // A disabled cannon returns before rescheduling, so the Invoke chain ends until Shot is
        // called again.
        if (!enabled)
            return;

        if (Player)
        {
            if (OnShot != null)
                OnShot.Invoke();

            // Only vertical separation gates the shot; with ShotThreshold 1, a player 0.8 units
            // higher is fired at and one 1.2 units higher is not.
            float YDis = Mathf.Abs(Player.transform.position.y - transform.position.y);

            if (YDis <= ShotThreshold)
            {
                //need to rotate?
                Quaternion spawnRot = SpawnPoint.rotation;

                Vector3 dir = Player.transform.position - SpawnPoint.position;

                if(SpawnRotation == Rotations.RotateTowardsPlayer)
                    spawnRot = Quaternion.LookRotation(dir.normalized, Vector3.up);
                
                Transform obj = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(Projectile, SpawnPoint.position, spawnRot);
                Rigidbody rigid = obj.GetComponent<Rigidbody>();
                Debug.Log(SpawnPoint.position);
                // A pooled instance can come back still moving from its last use, so both
                // velocities are cleared before the new one is set.
                rigid.velocity = Vector3.zero;
                rigid.angularVelocity = Vector3.zero;

                Projectile proj = obj.GetComponent<Projectile>();
                proj.DamageAmount = Damage;

                rigid.velocity = dir.normalized * ShotSpeed;
            }
        }

        if(Loop)
            Invoke("Shot", Reload);
    }
}
