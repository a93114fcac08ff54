/*
 * Exercises the player's guns in level1: firing on touch, weapon pickups, the power-up and the
 * laser's damage ramp. Level loads the scene and caches the ship, and Gun finds a component by
 * object name. Pickup drops a trigger on the pickup layer at the ship's position, so the ship
 * overlaps it straight away.
 */
using PathologicalGames;
using UnityEngine;
using Xunit;

public class GunsTests
{
    static Transform ship;

    static void Level()
    {
        TestScene.Game();
        TestScene.Load("level1");
        ship = GameObject.FindWithTag("Player").transform;
    }

    static T Gun<T>(string name) where T : Component
    {
        return TestScene.Find<T>(name);
    }

    static void Pickup(string tag)
    {
        GameObject pickup = new GameObject(tag);
        pickup.tag = tag;
        pickup.layer = Assets.PickupLayer;
        pickup.AddComponent<SphereCollider>().isTrigger = true;
        pickup.transform.position = ship.position;
    }

    [Fact]
    public void TheSelectedGunFiresPooledShotsThatDamageAndReturn()
    {
        Level();
        DamagableStructure target = TestScene.Target(1000, ship.position + new Vector3(0, 0, 8));
        TestScene.TouchAt(ship.position);
        TestScene.Frames(2);
        Assert.True(Gun<Muzzle>("Gun1Muzzle").Child.activeSelf);
        TestScene.Frames(58);

        // The target starts at 1000, and sixty frames of fire must remove between 10 and 100
        // health.
        Assert.InRange(target.Health, 900, 990);
        Assert.Equal("Weapon type:Straight\nUpgrade Level:1\n\nSec. Weapon\nUpgrade Level:1", TestScene.Text("WeaponInfo"));
        Transform pool = PoolManager.Pools["Projectiles"].transform;
        int made = pool.childCount;
        TestScene.Frames(120);
        // An unchanged child count after 120 more frames means shots are recycled through the pool
        // rather than added as new objects.
        Assert.Equal(made, pool.childCount);
    }

    [Fact]
    public void PickupsSwitchToTheSpreadAndTheRampingLaser()
    {
        Level();
        DamagableStructure target = TestScene.Target(100000, ship.position + new Vector3(0, 0, 8));
        Pickup("PickupWeapon2");
        TestScene.TouchAt(ship.position);
        TestScene.Frames(30);
        Assert.Equal(1, Gun<WeaponSystem>("Weapons").SelectedWeapon);
        Assert.Contains("Spread", TestScene.Text("WeaponInfo"));
        Assert.Null(GameObject.FindWithTag("PickupWeapon2"));

        Pickup("PickupWeapon3");
        TestScene.Frames(10);
        WeaponPlayer3 laser = Gun<WeaponPlayer3>("Gun3");
        float early = laser.CurrentDamage;
        float health = target.Health;
        TestScene.Frames(60);
        Assert.True(laser.CurrentDamage > early);
        // Damage rises from frame to frame, so 60 frames must remove more than 60 times the early
        // damage.
        Assert.True(target.Health < health - 60 * early);
        Assert.Contains("Laser", TestScene.Text("WeaponInfo"));
    }

    [Fact]
    public void APowerUpChangesFireRatesAndTheLaserFactor()
    {
        Level();
        GameObject power = Object.Instantiate(TestScene.Find<PowerUp>("PowerUp").gameObject, ship.position, Quaternion.identity);
        TestScene.Frames(3);
        // The power-up placed on the ship is taken within three frames: it sets both projectile
        // guns to 0.08 and the laser factor to 25, then is destroyed.
        Assert.Equal(0.08f, Gun<WeaponPlayer1>("Gun1").FireRate);
        Assert.Equal(0.08f, Gun<WeaponPlayer2>("Gun2").FireRate);
        Assert.Equal(25f, Gun<WeaponPlayer3>("Gun3").Factor);
        Assert.True(power == null);

        PowerUp slower = TestScene.Find<PowerUp>("PowerUp");
        slower.NewFireRate = -1;
        // The expectations trace 0.12 - 0.05 = 0.07, and a second call leaves 0.07 instead of
        // going on to 0.02.
        slower.AddToFireRate = -0.05f;
        Gun<WeaponPlayer1>("Gun1").FireRate = 0.12f;
        slower.ChangeProjectileWeapon(0);
        Assert.InRange(Gun<WeaponPlayer1>("Gun1").FireRate, 0.069f, 0.071f);
        slower.ChangeProjectileWeapon(0);
        Assert.InRange(Gun<WeaponPlayer1>("Gun1").FireRate, 0.069f, 0.071f);
    }

    [Fact]
    public void LaserDamageStartsAtTheMinimumForEachNewTarget()
    {
        Level();
        WeaponPlayer3 laser = Gun<WeaponPlayer3>("Gun3");
        DamagableStructure near = TestScene.Target(1000, laser.transform.position + new Vector3(0, 0, 5));
        for (int i = 0; i < 30; i++)
        {
            laser.Shot();
            TestScene.Frames(1);
        }
        // Thirty frames held on the near target raise CurrentDamage; a new target drops it back
        // below that value but not under 0.5, and a myTime of 1000 drives it to the cap of 4.
        float held = laser.CurrentDamage;
        Object.Destroy(near.gameObject);
        TestScene.Frames(1);
        TestScene.Target(1000, laser.transform.position + new Vector3(0, 0, 7));
        laser.Shot();
        Assert.True(laser.CurrentDamage < held);
        Assert.True(laser.CurrentDamage >= 0.5f);
        laser.myTime = 1000;
        laser.Shot();
        Assert.Equal(4f, laser.CurrentDamage);
    }
}
