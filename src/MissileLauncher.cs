/*
 * Launches pooled missiles on a timer. Start caches the player and schedules Shot after Reload
 * seconds. Each Shot checks that the player is within ShotThreshold vertically. It then fires from
 * every non-null spawn point in Burst mode, or from one random point in Single mode, and
 * reschedules while Loop is true.
 */
using UnityEngine;
using PathologicalGames;
using UnityEngine.Events;

public class MissileLauncher : EnemyWeaponBase
{
    public enum MissileFireType
    {
        Single,
        Burst,
    }

    public Transform[] SpawnPoints;
    public MissileFireType FireType = MissileFireType.Single;
    public GameObject Missile;
    public UnityEvent OnShot;
    public float Reload = 1;
    public float ShotThreshold = 1;

    private GameObject Player;

    void Start()
    {
        Player = Manager.Instance.Player;

        if(ShotAtStart)
            Invoke("Shot", Reload);
    }

    public override void Shot()
    {
        if (Player)
        {
            float YDis = Mathf.Abs(Player.transform.position.y - transform.position.y);

            if (YDis <= ShotThreshold)
            {
                if (FireType == MissileFireType.Burst)
                {
                    for (int i = 0; i < SpawnPoints.Length; i++)
                    {
                        if (SpawnPoints[i] != null)
                        {
                            SpawnProjectile(i);
                        }
                    }
                }
                else if (FireType == MissileFireType.Single)
                {
                    // The int overload of Random.Range excludes its maximum, so the index stays
                    // inside the array.
                    SpawnProjectile(Random.Range(0, SpawnPoints.Length));
                }
            }
        }

        if (Loop)
            Invoke("Shot", Reload);
    }

    void SpawnProjectile(int index)
    {
        // OnShot is raised before the enabled check, so a disabled launcher still raises the event
        // but spawns nothing.
        if (OnShot != null)
            OnShot.Invoke();

        if (!enabled)
            return;

        Transform obj = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(Missile, SpawnPoints[index].position, Quaternion.identity);
        obj.transform.rotation = SpawnPoints[index].rotation;
    }
}
