/*
 * Tests player ship movement and the objects that follow it, in scenes built by hand. Ship() puts
 * a camera 12 units above the origin looking straight down, and a ship limited to x −4..4 and z
 * −5..5 relative to that camera. Touches are given as screen points over world positions, and the
 * static fields pass the built objects from the build callback to the tests.
 */
using UnityEngine;
using Xunit;

public class ShipTests
{
    /// <summary>
    /// Set inside the Run callback and read after it returns.
    /// </summary>
    static PlayerController ship;
    static Transform cam;

    static void Ship()
    {
        TestScene.Run(() =>
        {
            GameObject c = new GameObject("Camera");
            c.tag = "MainCamera";
            c.AddComponent<Camera>();
            c.transform.position = new Vector3(0, 12, 0);
            // The camera looks straight down, so world x and z map onto the screen axes.
            c.transform.rotation = Quaternion.Euler(90, 0, 0);
            cam = c.transform;
            ship = TestScene.Add<PlayerController>("Ship");
            ship.tag = "Player";
            ship.gameObject.AddComponent<Rigidbody>();
            // A single default upgrade entry.
            ship.Upgrades = new[] { new PlayerController.Upgrade() };
            ship.BoundaryRelativeTo = cam;
            ship.MovementLimit.xMin = -4;
            ship.MovementLimit.xMax = 4;
            ship.MovementLimit.zMin = -5;
            ship.MovementLimit.zMax = 5;
        });
    }

    [Fact]
    public void TheShipSteersTowardTheTouchRollsAndStaysInside()
    {
        Ship();
        // Within 5 frames the ship has rolled while turning toward the touch. After 60 more frames
        // it sits within 0.3 of (3, 0, −2).
        Input.SetTouch(Camera.main.WorldToScreenPoint(new Vector3(3, 0, -2)));
        TestScene.Frames(5);
        Assert.NotEqual(0f, ship.transform.eulerAngles.z);
        TestScene.Frames(60);
        Assert.InRange(ship.transform.position.x, 2.7f, 3.3f);
        Assert.InRange(ship.transform.position.z, -2.3f, -1.7f);

        // x 9 lies beyond the +4 limit, so the ship stops near x 4.
        TestScene.TouchAt(new Vector3(9, 0, 0));
        TestScene.Frames(60);
        Assert.InRange(ship.transform.position.x, 3.9f, 4.2f);

        // Releasing the touch brings the velocity to zero within two frames.
        Input.ReleaseTouch();
        TestScene.Frames(2);
        Assert.Equal(Vector3.zero, ship.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void DragSteeringMovesByAPartOfTheDrag()
    {
        // The control method is set on both sides of Ship, because its Run resets the engine and
        // prefs.
        GameSettings.ControlMethod = 1;
        Ship();
        GameSettings.ControlMethod = 1;
        TestScene.TouchAt(new Vector3(0, 0, 0));
        TestScene.Frames(1);
        // The touch starts at x 0 and is then held near x 10. The 0.01 offset makes each frame's
        // position differ from the last. The ship is expected to move about 1, a tenth of the
        // drag.
        for (int i = 0; i < 90; i++)
        {
            TestScene.TouchAt(new Vector3(10 + i % 2 * 0.01f, 0, 0));
            TestScene.Frames(1);
        }
        Assert.InRange(ship.transform.position.x, 0.8f, 1.2f);
    }

    [Fact]
    public void BoostersThrustersCameraAndBackgroundFollow()
    {
        BoosterPack booster = null;
        AnimateThrusters thrusters = null;
        Transform background = null;
        Rigidbody camBody = null;
        GameObject pickup = null, extra = null;
        TestScene.Run(() =>
        {
            booster = TestScene.Add<BoosterPack>("Ship");
            booster.tag = "Player";
            booster.gameObject.AddComponent<Rigidbody>();
            booster.gameObject.AddComponent<SphereCollider>();
            booster.playerControl = booster.gameObject.AddComponent<PlayerController>();
            booster.playerControl.enabled = false;
            booster.playerControl.WeaponSystem = booster.gameObject.AddComponent<WeaponSystem>();
            booster.playerControl.WeaponSystem.enabled = false;
            // Two upgrade levels. Collecting a pickup raises the level to 1, which gives the
            // controller speed 900.
            booster.Upgrades = new[] { new BoosterPack.Upgrade { Speed = 1 }, new BoosterPack.Upgrade { Speed = 900 } };
            // Saved as the "Ship" prefab, and then a copy is used in its place.
            TestScene.Prefab(booster.gameObject, "Ship");
            booster = Object.Instantiate(booster);
            // The z velocity carries the ship through both pickups, at z 2 and z 2.5. The test
            // expects both to be destroyed.
            booster.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 3);
            pickup = new GameObject("Booster");
            pickup.tag = "PickupBooster";
            pickup.AddComponent<SphereCollider>().isTrigger = true;
            pickup.transform.position = new Vector3(0, 0, 2);
            extra = Object.Instantiate(pickup, new Vector3(0, 0, 2.5f), Quaternion.identity);

            thrusters = booster.gameObject.AddComponent<AnimateThrusters>();
            Transform flame = new GameObject("Flame").transform;
            // The first thruster scales a flame toward z 3 and tints a material. The second has no
            // target or material, and the 60 frames must still run with it present.
            thrusters.Thrusters = new[] { new AnimateThrusters.Thruster { target = flame, maxScale = new Vector3(1, 1, 3), scaleSpeed = 1, flickerEffect = new AnimateThrusters.Flicker { mat = new Material(), maxColor = Color.white, flickerFactor = 1 } }, new AnimateThrusters.Thruster { flickerEffect = new AnimateThrusters.Flicker() } };

            CameraMovement camMove = TestScene.Add<CameraMovement>("Camera");
            camBody = camMove.gameObject.AddComponent<Rigidbody>();
            camMove.CamMovementLimit.xMin = -2;
            camMove.CamMovementLimit.xMax = 2;
            // Camera x is limited to ±2. With speed 100 and the horizontal axis held at 1, it
            // reaches the limit well within 60 frames.
            camMove.CamSpeed = 100;
            background = TestScene.Add<MoveBackground>("Background").transform;
            background.GetComponent<MoveBackground>().sideSpeed = 0.1f;
        });
        // The main camera is added after the scene has started, outside Run.
        GameObject cam = new GameObject("Main");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>().transform.position = new Vector3(0, 10, 0);
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        Input.SetAxis("Horizontal", 1);
        TestScene.Frames(60);

        Assert.Equal(900, booster.playerControl.Speed);
        Assert.Equal(1, booster.UpgradeLevel);
        Assert.True(pickup == null && extra == null);
        Assert.True(thrusters.Thrusters[0].target.localScale.z > 1.5f);
        Assert.True(thrusters.Thrusters[0].flickerEffect.mat.GetColor("_TintColor").r > 0);
        Assert.InRange(camBody.position.x, 1.9f, 2.1f);
        // With side speed 0.1 the background is expected to move below x −2 over the 60 frames.
        Assert.True(background.position.x < -2);
    }
}
