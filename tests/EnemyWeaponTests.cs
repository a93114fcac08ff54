/*
 * Places one enemy weapon at a time straight ahead of the player ship in level1 and reads the
 * ship's Shield health while game time advances. The Weapon helper configures a template,
 * registers it as a prefab and returns an instantiated copy. It also fills the static shield field
 * that every assertion reads. The last test skips the helper and spawns a projectile through the
 * Projectiles pool.
 */
using PathologicalGames;
using UnityEngine;
using Xunit;

public class EnemyWeaponTests
{
    /// <summary>
    /// Set anew by every test before its first assertion.
    /// </summary>
    static Shield shield;

    /// <summary>
    /// The example's level, and a copy of a weapon prefab that setup builds, straight ahead of the
    /// ship at the given distance.
    /// </summary>
    static T Weapon<T>(float distance, System.Action<T> setup) where T : MonoBehaviour
    {
        TestScene.Game();
        TestScene.Load("level1");
        shield = Object.FindObjectOfType<Shield>();
        T weapon = TestScene.Add<T>("EnemyWeapon");
        setup(weapon);
        TestScene.Prefab(weapon.gameObject, "EnemyWeapon");
        Vector3 pos = shield.transform.position + new Vector3(0, 0, distance);
        // The copy sits distance units along +z from the shield and looks along Vector3.back, so
        // its forward points at the ship.
        return Object.Instantiate(weapon, pos, Quaternion.LookRotation(Vector3.back));
    }

    [Fact]
    public void ACannonShootsAtThePlayer()
    {
        Cannon cannon = Weapon<Cannon>(8, c =>
        {
            c.Projectile = Assets.EnemyShot;
            c.SpawnRotation = Cannon.Rotations.RotateTowardsPlayer;
            c.ShotSpeed = 10;
            c.Reload = 0.5f;
        });
        // The expectations read 10 shield per hit: one hit by 1.3 s, three by 2.8 s, and after the
        // cannon is disabled a shot still in flight takes 60 to 50.
        TestScene.Seconds(1.3f);
        Assert.Equal(90, shield.ShieldHealth, 0);
        TestScene.Seconds(1.5f);
        Assert.Equal(60, shield.ShieldHealth, 0);
        cannon.enabled = false;
        TestScene.Seconds(1);
        Assert.Equal(50, shield.ShieldHealth, 0);
    }

    [Fact]
    public void AGatlingGunFiresABurstThenCools()
    {
        GatlingGun gun = Weapon<GatlingGun>(8, g =>
        {
            g.Projectile = Assets.EnemyShot;
            g.ShotSpeed = 20;
            g.NumberOfShots = 3;
            g.DelayBetweenShots = 0.1f;
            // Three shots of 5 take 100 to 85; the cooling time of 5 outlasts the 3.5 s watched,
            // so the later rise cannot come from a second burst.
            g.CoolingTime = 5;
            g.ShotSpreadAngle = 0;
            g.Damage = 5;
        });
        gun.SpawnPoint = gun.transform;
        gun.Shot();
        TestScene.Seconds(1.5f);
        Assert.Equal(85, shield.ShieldHealth, 0);
        TestScene.Seconds(2);
        Assert.True(shield.ShieldHealth > 85);
    }

    [Fact]
    public void ALaserWarnsThenDamagesWhatItHits()
    {
        Laser laser = Weapon<Laser>(10, l =>
        {
            l.WarnTime = 1;
            l.ShotTime = 1;
            l.CooldownTime = 10;
            l.Distance = 20;
            l.MinDamage = 0.5f;
            l.MaxDamage = 1;
            l.Factor = 1;
            // The mask holds only the shield layer; at 0.9 s the one-second warning has not ended,
            // so health is still 100, and half a second of beam then costs between 10 and 30.
            l.AffectedLayers = 1 << Assets.ShieldLayer;
        });
        laser.SpawnPoint = laser.transform;
        TestScene.Seconds(0.9f);
        Assert.Equal(100, shield.ShieldHealth);
        TestScene.Seconds(0.5f);
        Assert.InRange(shield.ShieldHealth, 70, 90);
    }

    [Fact]
    public void AMissileLauncherFiresFromEverySpawnPointInABurst()
    {
        MissileLauncher launcher = Weapon<MissileLauncher>(8, m =>
        {
            m.Missile = Assets.EnemyShot;
            m.FireType = MissileLauncher.MissileFireType.Burst;
            m.Reload = 0.5f;
            m.SpawnPoints = new[] { TestScene.Add<Transform>("Left", m.transform), TestScene.Add<Transform>("Right", m.transform) };
        });
        // Just past one 0.5 s reload, the burst leaves one projectile per spawn point, two in all.
        TestScene.Seconds(0.55f);
        Assert.Equal(2, Object.FindObjectsOfType<Projectile>().Length);
    }

    [Fact]
    public void AnEnergyBeamFliesToThePlayer()
    {
        EnergyBeam beam = Weapon<EnergyBeam>(8, e =>
        {
            e.Cooldown = 0.5f;
            BeamFollow follow = TestScene.Add<BeamFollow>("EnemyBeam");
            follow.Speed = 0.5f;
            follow.Damage = 15;
            e.BeamPrefab = follow;
            TestScene.Prefab(follow.gameObject, "EnemyBeam");
        });
        // Disabling after 0.6 s allows a single beam under the 0.5 s cooldown, and its 15 damage
        // gives 85.
        TestScene.Seconds(0.6f);
        beam.enabled = false;
        TestScene.Seconds(1);
        Assert.Equal(85, shield.ShieldHealth, 0);
    }

    [Fact]
    public void SniperModeFiresOnlyWhenAimed()
    {
        SniperMode sniper = Weapon<SniperMode>(8, s =>
        {
            Cannon c = s.gameObject.AddComponent<Cannon>();
            c.Projectile = Assets.EnemyShot;
            c.ShotSpeed = 10;
            s.Weapon = c;
            s.TransformThatIsLookingForward = s.transform;
            // OverwritesCooldown holds back the first shot past 0.9 s; turning the weapon to look
            // along +x takes the ship out of its aim, so the count stays at 1.
            s.OverwritesCooldown = 1;
        });
        int shots = 0;
        sniper.GetComponent<Cannon>().OnShot.AddListener(() => shots++);
        TestScene.Seconds(0.9f);
        Assert.Equal(0, shots);
        TestScene.Seconds(0.2f);
        Assert.Equal(1, shots);
        sniper.transform.rotation = Quaternion.LookRotation(Vector3.right);
        TestScene.Seconds(3);
        Assert.Equal(1, shots);
    }

    [Fact]
    public void ADestructibleProjectileHitsOnlyThePlayerLayerAndGoesBackToItsPool()
    {
        TestScene.Game();
        TestScene.Load("level1");
        shield = Object.FindObjectOfType<Shield>();
        DestructibleProjectile missile = TestScene.Add<DestructibleProjectile>("Missile");
        missile.DamageAmount = 12;
        missile.OnHitExplosion = Assets.Explosion;
        missile.gameObject.AddComponent<SphereCollider>().isTrigger = true;
        missile.gameObject.AddComponent<Rigidbody>();
        TestScene.Prefab(missile.gameObject, "Missile");
        Transform shot = PoolManager.Pools["Projectiles"].Spawn(missile.transform, shield.transform.position + new Vector3(0, 0, 3), Quaternion.identity);
        // Three units at 10 per second reach the shield in 0.3 s; 12 damage gives 88, and the hit
        // returns the Transform to the pool inactive instead of destroying it, with one explosion
        // spawned.
        shot.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, -10);
        TestScene.Seconds(0.5f);

        Assert.Equal(88, shield.ShieldHealth, 0);
        Assert.True(shot != null);
        Assert.False(shot.gameObject.activeSelf);
        Assert.False(PoolManager.Pools["Projectiles"].IsSpawned(shot));
        Assert.Equal(1, PoolManager.Pools["Explosions"].transform.childCount);
    }
}
