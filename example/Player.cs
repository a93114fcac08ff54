/*
 * Builds the player rig for a level scene under one root object. The ship gets its physics, shield
 * and controller. A weapon system pairs three main guns with three drone weapons fired from two
 * drone objects. Pickups are placed in the scene, and HUD pieces go under the given canvas.
 * Components are created first and linked afterwards, so the order matters wherever one holds
 * another, as with the weapon slots, which need every gun and drone gun built. Point, Flash,
 * Lightning and Pickup are small builders for shoot points, muzzle flashes, beam renderers and
 * trigger pickups.
 */
using Forge3D;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's ship in a level: steering, shield, three guns with their drone weapons, drones,
/// the lock-on weapon and their HUD parts.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// cam becomes the frame for the movement limits. hud receives the shield bar, weapon label,
    /// energy boxes and lock-mode button.
    /// </summary>
    static void Player(Transform cam, Transform hud)
    {
        GameObject root = Build.Object("Player");
        // The ship sits 4 units toward -z from the root. On ShieldLayer it is ignored by player
        // shots but still hit by enemy shots, and its solid sphere with a Rigidbody can touch
        // pickup triggers.
        GameObject ship = Build.Object("Ship", root.transform, 0, 0, -4);
        ship.tag = "Player";
        ship.layer = Assets.ShieldLayer;
        ship.AddComponent<Rigidbody>();
        Build.Sphere(ship, 1.5f, false);

        Shield shield = ship.AddComponent<Shield>();
        shield.Upgrades = new[] { new Shield.Upgrade() };
        shield.ExplosionEffect = Assets.ShipExplosion;
        // The shield bar is an Image named ShieldBar with the Shield sprite; Program.Show adds its
        // fill as a percentage once it drops below 1.
        shield.ShieldUIScript = Build.Picture("ShieldBar", hud, Build.Sprite("Shield")).gameObject.AddComponent<ShieldUI>();

        GameObject thruster = Build.Object("Thruster", ship.transform, 0, 0, -1);
        AnimateThrusters thrusters = ship.AddComponent<AnimateThrusters>();
        thrusters.Thrusters = new[]
        {
            new AnimateThrusters.Thruster
            {
                // Only the z scale changes, between half and double length.
                target = thruster.transform, minScale = new Vector3(1, 1, 0.5f), maxScale = new Vector3(1, 1, 2), scaleSpeed = 2,
                flickerEffect = new AnimateThrusters.Flicker { mat = new Material(), minColor = Color.black, maxColor = Color.white, flickerFactor = 5 },
            },
        };

        WeaponSystem weapons = Build.Add<WeaponSystem>("Weapons", root.transform);
        // Weapons is a child of the root, not of the ship, and only starts at the ship's world
        // position, (0, 0, -4) with the root at the origin. Moving the ship does not carry it
        // through the hierarchy.
        weapons.transform.position = ship.transform.position;
        WeaponInfo info = Build.Label("WeaponInfo", hud).gameObject.AddComponent<WeaponInfo>();

        Drones drones = Build.Add<Drones>("Drones", weapons.transform);
        drones.Droid1 = Build.Object("Drone1", drones.transform, -1.5f, 0, 0).transform;
        drones.Droid2 = Build.Object("Drone2", drones.transform, 1.5f, 0, 0).transform;
        // Both drones start inactive. FixedA repeats their starting offsets of ±1.5 on x, while
        // FixedB spreads them to ±2, pulls them back 1 on z and rotates them by 15.
        drones.Droid1.gameObject.SetActive(false);
        drones.Droid2.gameObject.SetActive(false);
        drones.FixedA.Drone1LocalPosition = new Vector3(-1.5f, 0, 0);
        drones.FixedA.Drone2LocalPosition = new Vector3(1.5f, 0, 0);
        drones.FixedB.Drone1LocalPosition = new Vector3(-2, 0, -1);
        drones.FixedB.Drone2LocalPosition = new Vector3(2, 0, -1);
        drones.FixedB.DroneRotation = 15;
        drones.OrbitAround = drones.transform;
        drones.RotateSpeed = 90;
        GameObject drone1 = drones.Droid1.gameObject, drone2 = drones.Droid2.gameObject;

        WeaponPlayer1 gun1 = Build.Add<WeaponPlayer1>("Gun1", weapons.transform);
        gun1.Projectile = Assets.PlayerShot;
        gun1.ShotForce = 30;
        gun1.FireRate = 0.15f;
        // There is one upgrade level, with a single shoot point one unit ahead on local z.
        gun1.Upgrades = new[] { new WeaponPlayer1.Upgrade { ShootPoints = new[] { Point("Gun1Point", gun1.transform, 0) }, Muzzles = new[] { Flash("Gun1Muzzle", gun1.transform) }, Damage = 10 } };
        gun1.gameObject.AddComponent<AudioSource>();
        gun1.gameObject.AddComponent<SFXAudioVolume>();
        // Each gun reports its name to the WeaponInfo label when it fires or, for the beam, when
        // the laser turns on.
        Build.On(gun1.OnShot, () => info.ChangeWeaponInfoUI("Straight", "1", "1"));

        WeaponPlayer2 gun2 = Build.Add<WeaponPlayer2>("Gun2", weapons.transform);
        gun2.Projectile = Assets.PlayerShot;
        gun2.ShotForce = 30;
        gun2.FireRate = 0.25f;
        gun2.Upgrades = new[]
        {
            new WeaponPlayer2.Upgrade
            {
                // The spread gun fires from x 0, -0.5 and 0.5, each one unit ahead.
                Damage = 8, CenterShotPoint = Point("Gun2Center", gun2.transform, 0), CenterMuzzle = Flash("Gun2CenterMuzzle", gun2.transform),
                LeftShotPoints = new[] { Point("Gun2Left", gun2.transform, -0.5f) }, LeftMuzzles = new[] { Flash("Gun2LeftMuzzle", gun2.transform) },
                RightShotPoints = new[] { Point("Gun2Right", gun2.transform, 0.5f) }, RightMuzzles = new[] { Flash("Gun2RightMuzzle", gun2.transform) },
            },
        };
        Build.On(gun2.OnShot, () => info.ChangeWeaponInfoUI("Spread", "1", "1"));

        WeaponPlayer3 gun3 = Build.Add<WeaponPlayer3>("Gun3", weapons.transform);
        gun3.FireRate = 0;
        gun3.Factor = 20;
        // This bit mask selects layer 9 only (1 << 9 = 512), so the beam affects nothing but
        // EnemyLayer.
        gun3.AffectedLayers = 1 << Assets.EnemyLayer;
        gun3.Upgrades = new[] { new WeaponPlayer3.Upgrade { MinDamage = 0.5f, MaxDamage = 4, Width = 0.3f, Distance = 40 } };
        gun3.Lighting1 = Lightning("Gun3Beam", gun3.transform);
        gun3.Lighting2 = Lightning("Gun3BeamGlow", gun3.transform);
        Build.On(gun3.OnLaserActivated, () => info.ChangeWeaponInfoUI("Laser", "1", "1"));

        WeaponDrone1 droneGun1 = Build.Add<WeaponDrone1>("DroneGun1", weapons.transform);
        droneGun1.Drone1 = drone1;
        droneGun1.Drone2 = drone2;
        droneGun1.DroneReference = drones;
        droneGun1.Projectile = Assets.PlayerShot;
        droneGun1.ShotForce = 30;
        droneGun1.FireRate = 0.3f;
        droneGun1.Upgrades = new[] { new WeaponDrone1.Upgrade { ShootPointsDrone1 = new[] { drones.Droid1 }, ShootPointsDrone2 = new[] { drones.Droid2 }, Damage = 5 } };

        WeaponDrone2 droneGun2 = Build.Add<WeaponDrone2>("DroneGun2", weapons.transform);
        droneGun2.Drone1 = drone1;
        droneGun2.Drone2 = drone2;
        droneGun2.DronesReference = drones;
        droneGun2.Projectile = Assets.PlayerShot;
        droneGun2.ShotForce = 30;
        droneGun2.FireRate = 0.4f;
        droneGun2.Upgrades = new[]
        {
            new WeaponDrone2.Upgrade
            {
                // Center, left and right all name the same drone transform, so each drone fires
                // every shot of its spread from one point.
                Damage = 5, CenterShotPointDrone1 = drones.Droid1, CenterShotPointDrone2 = drones.Droid2,
                LeftShotPointsDrone1 = new[] { drones.Droid1 }, RightShotPointsDrone1 = new[] { drones.Droid1 },
                LeftShotPointsDrone2 = new[] { drones.Droid2 }, RightShotPointsDrone2 = new[] { drones.Droid2 },
            },
        };

        WeaponDrone3 droneGun3 = Build.Add<WeaponDrone3>("DroneGun3", weapons.transform);
        droneGun3.Drone1 = drone1;
        droneGun3.Drone2 = drone2;
        droneGun3.Drone1Center = drones.Droid1;
        droneGun3.Drone2Center = drones.Droid2;
        droneGun3.Factor = 10;
        droneGun3.FireRate = 0;
        droneGun3.AffectedLayers = 1 << Assets.EnemyLayer;
        droneGun3.Upgrades = new[] { new WeaponDrone3.Upgrade { MinDamage = 0.2f, MaxDamage = 2, Width = 0.2f, Distance = 30 } };
        droneGun3.LaserDrone1 = Lightning("Drone1Beam", drones.Droid1);
        droneGun3.LaserDrone1Effect = Lightning("Drone1BeamGlow", drones.Droid1);
        droneGun3.LaserDrone2 = Lightning("Drone2Beam", drones.Droid2);
        droneGun3.LaserDrone2Effect = Lightning("Drone2BeamGlow", drones.Droid2);

        weapons.Drone = drones;
        // Slot order pairs gun1 with droneGun1 at FixedA, gun2 with droneGun2 at FixedB, and the
        // beam pair with rotating drones.
        weapons.Weapons = new[]
        {
            new WeaponSystem.WeaponSlot { weapon = gun1, droneWeapon = droneGun1, DronePosition = DronePosition.FixedA },
            new WeaponSystem.WeaponSlot { weapon = gun2, droneWeapon = droneGun2, DronePosition = DronePosition.FixedB },
            new WeaponSystem.WeaponSlot { weapon = gun3, droneWeapon = droneGun3, DronePosition = DronePosition.Rotate },
        };

        PlayerController control = ship.AddComponent<PlayerController>();
        control.Upgrades = new[] { new PlayerController.Upgrade() };
        control.BoundaryRelativeTo = cam;
        // The limits are -10..10 on x and -6..2 on z, taken relative to the camera.
        control.MovementLimit.xMin = -10;
        control.MovementLimit.xMax = 10;
        control.MovementLimit.zMin = -6;
        control.MovementLimit.zMax = 2;
        control.WeaponSystem = weapons;
        BoosterPack booster = ship.AddComponent<BoosterPack>();
        booster.playerControl = control;
        // There are three booster upgrade steps, with speeds 500, 650 and 800.
        booster.Upgrades = new[] { new BoosterPack.Upgrade { Speed = 500 }, new BoosterPack.Upgrade { Speed = 650 }, new BoosterPack.Upgrade { Speed = 800 } };
        // Scene pickups sit at (6, 0, -2), (-6, 0, -2) and (0, 0, 1) and are told apart by tag.
        // The PowerUp is Untagged and carries its own component instead.
        Pickup("PickupBooster", "PickupBooster", 6, -2);
        Pickup("PickupDrone", "PickupDrone", -6, -2);
        PowerUp power = Pickup("PowerUp", "Untagged", 0, 1).AddComponent<PowerUp>();
        power.NewFireRate = 0.08f;
        power.AddToFactor = 5;

        Transform energy = Build.UI("Energy", hud).transform;
        energy.gameObject.AddComponent<UpgradesLevelUI>();
        // GetComponent returns the UpgradesLevelUI just added. The cast holds because Build.UI
        // gives the object a RectTransform.
        UpgradesLevelUI boxes = energy.GetComponent<UpgradesLevelUI>();
        boxes.rtStart = (RectTransform)energy;
        boxes.EmptyBoxUI = Assets.BoxEmpty;
        boxes.FilledBoxUI = Assets.BoxFilled;
        energy.gameObject.AddComponent<EnergyLevel>();

        SecondaryWeapon lockOn = Build.Add<SecondaryWeapon>("SecondaryWeapon", ship.transform);
        lockOn.LockEye = ship.transform;
        // The lock point is 10 units ahead of the ship on local z.
        lockOn.LockPosition = Build.Object("LockPoint", ship.transform, 0, 0, 10).transform;
        lockOn.HoverRadius = 1.5f;
        lockOn.AffectedLayers = 1 << Assets.EnemyLayer;
        lockOn.BeamPrefab = Assets.Beam;
        lockOn.Upgrades = new[] { new SecondaryWeapon.Upgrade { OneShotPer = 2, Damage = 20 } };
        SecondaryWeaponDropdownEffect effect = Build.Add<SecondaryWeaponDropdownEffect>("LockOnEffect");
        // hud came from Build.Canvas, so it has the Canvas the lock-on effect spawns under.
        effect.CanvasUnderWhichToSpawn = hud.GetComponent<Canvas>();
        effect.EffectPrefab = Assets.LockOn;
        lockOn.DropdownEffect = effect;
        // The button calls SwitchMode on the lock-on weapon; Program's click command finds it by
        // the name LockMode.
        Build.Button("LockMode", hud, lockOn.SwitchMode);
    }

    /// <summary>
    /// Shoot points sit one unit ahead on local z, shifted sideways by x.
    /// </summary>
    static Transform Point(string name, Transform parent, float x)
    {
        return Build.Object(name, parent, x, 0, 1).transform;
    }

    /// <summary>
    /// The flash is a child left inactive; Muzzle holds it with seconds set to 0.05.
    /// </summary>
    static Muzzle Flash(string name, Transform parent)
    {
        Muzzle muzzle = Build.Add<Muzzle>(name, parent);
        muzzle.seconds = 0.05f;
        muzzle.Child = Build.Object(name + "Flash", muzzle.transform);
        muzzle.Child.SetActive(false);
        return muzzle;
    }

    /// <summary>
    /// Each beam gets a LineRenderer plus impact and muzzle children at its own position.
    /// </summary>
    static F3DLightning Lightning(string name, Transform parent)
    {
        F3DLightning beam = Build.Add<F3DLightning>(name, parent);
        beam.gameObject.AddComponent<LineRenderer>();
        beam.rayImpact = Build.Object(name + "Impact", beam.transform).transform;
        beam.rayMuzzle = Build.Object(name + "Muzzle", beam.transform).transform;
        return beam;
    }

    /// <summary>
    /// Pickups are trigger spheres of radius 1 on PickupLayer, placed at world (x, 0, z) with no
    /// parent, so both kinds of shot pass through them.
    /// </summary>
    static GameObject Pickup(string name, string tag, float x, float z)
    {
        GameObject go = Build.Object(name, null, x, 0, z);
        go.tag = tag;
        go.layer = Assets.PickupLayer;
        Build.Sphere(go, 1, true);
        return go;
    }
}
