/*
 * Plays level1 frame by frame to check the player's drone pair: the formation slot for each
 * selected weapon, collecting a second drone, and the damage of the drone gun. Each test starts
 * profile 0 with a saved drone count and then reads both droids through the Drones component.
 */
using UnityEngine;
using Xunit;

public class DronesTests
{
    [Fact]
    public void ProfileAndPickedUpDronesFlyInFormationAndFireWithTheGuns()
    {
        TestScene.Game(() => new Profile(0).PlayerDronesNumber = 1);
        TestScene.Load("level1");
        Drones drones = TestScene.Find<Drones>("Drones");
        Assert.True(drones.Droid1.gameObject.activeSelf);
        Assert.False(drones.Droid2.gameObject.activeSelf);
        // Thirty frames let the first droid settle into its slot for the default weapon, (-1.5, 0,
        // 0) in local space.
        TestScene.Frames(30);
        Assert.Equal(new Vector3(-1.5f, 0, 0), drones.Droid1.localPosition);

        Transform ship = GameObject.FindWithTag("Player").transform;
        GameObject pickup = new GameObject("Drone");
        pickup.tag = "PickupDrone";
        pickup.AddComponent<SphereCollider>().isTrigger = true;
        pickup.transform.position = ship.position;
        DamagableStructure target = TestScene.Target(1000, drones.Droid1.position + new Vector3(0, 0, 10));
        WeaponDrone1 droneGun = TestScene.Find<WeaponDrone1>("DroneGun1");
        // The drone gun deals 7 and the ship's gun 0, so all health lost comes from drone shots;
        // three hits give 1000 - 979 = 21, a multiple of 7.
        droneGun.Upgrades[0].Damage = 7;
        TestScene.Find<WeaponPlayer1>("Gun1").Upgrades[0].Damage = 0;
        TestScene.TouchAt(ship.position);
        TestScene.Frames(60);
        Assert.Equal(2, drones.Collected);
        Assert.True(drones.Droid2.gameObject.activeSelf);
        Assert.Equal(0, (1000 - target.Health) % 7);
        Assert.True(target.Health < 1000);

        TestScene.Find<WeaponSystem>("Weapons").SelectWeapon(1);
        TestScene.Frames(60);
        Assert.Equal(new Vector3(2, 0, -1), drones.Droid2.localPosition);
        Assert.Equal(15f, drones.GetOffsetAngle());

        // With the third weapon the drones orbit, so the local position keeps changing while the
        // distance to OrbitAround stays near 2.25.
        TestScene.Find<WeaponSystem>("Weapons").SelectWeapon(2);
        TestScene.Frames(60);
        Vector3 before = drones.Droid1.localPosition;
        TestScene.Frames(10);
        Assert.NotEqual(before, drones.Droid1.localPosition);
        Assert.InRange((drones.Droid1.position - drones.OrbitAround.position).magnitude, 2.2f, 2.3f);
    }

    [Fact]
    public void DronesCountFromZeroToTwo()
    {
        // Five saved drones still give a count of two, and the third Remove at zero leaves the
        // count at zero.
        TestScene.Game(() => new Profile(0).PlayerDronesNumber = 5);
        TestScene.Load("level1");
        Drones drones = TestScene.Find<Drones>("Drones");
        Assert.Equal(2, drones.Collected);
        drones.Remove();
        Assert.False(drones.Droid2.gameObject.activeSelf);
        drones.Remove();
        drones.Remove();
        Assert.Equal(0, drones.Collected);
        Assert.False(drones.Droid1.gameObject.activeSelf);
    }
}
