/*
 * Fires bursts of pooled projectiles in a random horizontal spread. Shot restarts the BurstShots
 * coroutine. That coroutine checks for the player, the enabled flag and the vertical gap, then
 * fires NumberOfShots shots DelayBetweenShots apart. It then waits CoolingTime and calls Shot
 * again while Loop is true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class GatlingGun : EnemyWeaponBase
{
    public Transform SpawnPoint;
    public GameObject Projectile;
    public UnityEvent OnShot;

    public float Damage = 20;
    public float CoolingTime = 10;
    public float ShotThreshold = 1;
    public float ShotSpreadAngle = 45;
    public float ShotSpeed = 1;
    public float DelayBetweenShots = 0.5f;
    public int NumberOfShots = 10;

    private GameObject Player;

    public void Start()
    {
        Damage = DifficultyFactor.CalculateDamage(Damage);

        Player = Manager.Instance.Player;

        if(ShotAtStart)
            Shot();
    }

    public override void Shot()
    {
        // Stopping running coroutines first keeps a single burst active when Shot is called during
        // a burst or a cooldown.
        StopAllCoroutines();
        StartCoroutine("BurstShots");
    }

    public IEnumerator BurstShots()
    {
        // When the player is missing or the gun is disabled, the coroutine ends without
        // rescheduling, so the loop stops.
        if (Player && enabled)
        {
            float YDis = Mathf.Abs(Player.transform.position.y - transform.position.y);

            if (YDis <= ShotThreshold)
            {
                for (int i = 0; i < NumberOfShots; i++)
                {
                    if (OnShot != null)
                        OnShot.Invoke();

                    Transform obj = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(Projectile, SpawnPoint.position, Quaternion.identity);
                    Rigidbody rigid = obj.GetComponent<Rigidbody>();
                    rigid.velocity = Vector3.zero;
                    rigid.angularVelocity = Vector3.zero;

                    Projectile proj = obj.GetComponent<Projectile>();
                    proj.DamageAmount = Damage;

                    Vector3 dir = transform.forward;
                    dir.Normalize();

                    // Each shot turns the gun's forward about world up by a random angle; with
                    // ShotSpreadAngle 45, shots fall within a 90 degree fan.
                    float val = UnityEngine.Random.Range(-ShotSpreadAngle, ShotSpreadAngle);

                    dir = Quaternion.AngleAxis(val, Vector3.up) * dir;

                    obj.transform.forward = dir.normalized;
                    rigid.velocity = dir.normalized * ShotSpeed;
                    yield return new WaitForSeconds(DelayBetweenShots);
                }
            }

            // Cooling also runs when the height check failed, so the next attempt comes
            // CoolingTime later.
            yield return new WaitForSeconds(CoolingTime);

            if (Loop)
                Shot();
        }
    }
}
