/*
 * Checks that a TestSceneValues component, once its scene starts, writes its inspector values into
 * the debug profile −1, the difficulty settings and the weapons. Everything is built in one Run: a
 * LevelManager prefab, a seeded profile −1, a gun, a laser, drones, a weapon system and the values
 * object.
 */
using Forge3D;
using UnityEngine;
using Xunit;

public class TestSceneValuesTests
{
    /// <summary>
    /// A lightning beam with a LineRenderer and its own impact and muzzle transforms, used as the
    /// laser's two beams.
    /// </summary>
    static F3DLightning Beam(string name)
    {
        F3DLightning beam = TestScene.Add<F3DLightning>(name);
        beam.gameObject.AddComponent<LineRenderer>();
        beam.rayImpact = new GameObject("Impact").transform;
        beam.rayMuzzle = new GameObject("Muzzle").transform;
        return beam;
    }

    [Fact]
    public void TheDebugProfileTakesTheInspectorValues()
    {
        WeaponPlayer1 gun = null;
        WeaponPlayer3 laser = null;
        Drones drones = null;
        TestScene.Run(() =>
        {
            TestScene.Prefab(TestScene.Add<LevelsManager>("LevelManager").gameObject, "LevelManager");
            // Profile −1 is seeded with 999 cash and then expected to hold 340, so the inspector
            // values replace what was stored.
            new Profile(-1).Cash = 999;
            new Profile(-1).UnlockAvatar(0);
            gun = TestScene.Add<WeaponPlayer1>("Gun");
            gun.Upgrades = new[] { new WeaponPlayer1.Upgrade() };
            laser = TestScene.Add<WeaponPlayer3>("Laser");
            laser.Upgrades = new[] { new WeaponPlayer3.Upgrade() };
            laser.Lighting1 = Beam("Beam1");
            laser.Lighting2 = Beam("Beam2");
            drones = TestScene.Add<Drones>("Drones");
            drones.Droid1 = new GameObject("Drone1").transform;
            drones.Droid2 = new GameObject("Drone2").transform;
            WeaponSystem system = TestScene.Add<WeaponSystem>("Weapons");
            // The same gun is both the slot's weapon and its drone weapon.
            system.Weapons = new[] { new WeaponSystem.WeaponSlot { weapon = gun, droneWeapon = gun } };
            system.Drone = drones;
            TestSceneValues values = TestScene.Add<TestSceneValues>("TestValues");
            values.WeaponSys = system;
            values.PlayerLaser = laser;
            values.AddDrones = true;
            values.Firerate = 0.05f;
            values.LaserFactor = 7;
            values.Points = 12;
            values.Cash = 340;
            values.ShieldUpgrade = 1;
            values.DifficultySettings = 2;
            values.DamageFactor = 3;
        });
        Assert.Equal(-1, GameSettings.SelectedProfile);
        Assert.Equal(12, GameSettings.GetCurrentActiveProfile().Points);
        Assert.Equal(340, GameSettings.GetCurrentActiveProfile().Cash);
        Assert.Equal(1, GameSettings.GetCurrentActiveProfile().ShieldUpgrade);
        Assert.Equal(2, GameSettings.DifficultyState);
        // DamageFactor 3 triples damage, so 10 becomes 30.
        Assert.Equal(30f, DifficultyFactor.CalculateDamage(10));
        Assert.Equal(0.05f, gun.FireRate);
        Assert.Equal(7f, laser.Factor);
        // With AddDrones on, both drones count as collected.
        Assert.Equal(2, drones.Collected);
    }
}
