/*
 * Steps time on movement, rotation and visual components and checks where they end up. Scene
 * builds the shared setup first: a tagged player at (10, 0, 0), a main camera at (0, 0, -10) and a
 * Manager. It then builds the test's own objects, and the static player field lets those objects
 * aim at the player. The last test needs no player and changes parents directly.
 */
using UnityEngine;
using Xunit;

public class MotionTests
{
    static GameObject player;

    static void Scene(System.Action build)
    {
        TestScene.Run(() =>
        {
            player = new GameObject("Player");
            player.tag = "Player";
            player.transform.position = new Vector3(10, 0, 0);
            GameObject cam = new GameObject("Camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
            TestScene.Add<Manager>("Manager");
            build();
        });
    }

    [Fact]
    public void MoversMoveAndReportTheirEnd()
    {
        SimpleMove simple = null;
        SinosuidalMovement wave = null;
        RammingMovement ram = null;
        int waved = 0, rammed = 0;
        Scene(() =>
        {
            GameObject anchor = new GameObject("Anchor");
            anchor.tag = "Anchor";
            // SimpleMove finds this anchor by tag and takes its start position (1, 0, 0) relative
            // to it.
            anchor.transform.position = new Vector3(0, 0, 50);
            simple = TestScene.Add<SimpleMove>("Simple");
            simple.InitializeOnSpawn = true;
            simple.MinSpeed = simple.MaxSpeed = 2;
            simple.AnchorTagName = "Anchor";
            simple.PositionValuesRelativeToParent = true;
            simple.MinStartPosition = simple.MaxStartPosition = new Vector3(1, 0, 0);
            wave = TestScene.Add<SinosuidalMovement>("Wave");
            TestScene.Listen(wave.OnFinishedMovement, () => waved++);
            ram = TestScene.Add<RammingMovement>("Ram");
            ram.RotateSpeed = 5;
            ram.RamSpeed = 20;
            ram.ReturnSpeed = 5;
            TestScene.Listen(ram.OnFinishedMovement, () => rammed++);
        });
        TestScene.Seconds(0.5f);
        // Speed 2 for 0.5 s moves it 1 unit down z, from 50 to about 49, while x keeps the start
        // offset of 1.
        Assert.InRange(simple.transform.position.z, 48.9f, 49.1f);
        Assert.Equal(1, simple.transform.position.x, 3);
        Assert.NotEqual(0f, wave.transform.position.x);
        Assert.Equal(0, waved);
        // After Stop the position stays where it is.
        simple.Stop();
        Vector3 held = simple.transform.position;
        TestScene.Seconds(0.2f);
        Assert.Equal(held, simple.transform.position);
        TestScene.Seconds(0.6f);
        Assert.Equal(0, rammed);
        // At 1.3 s the ram has moved toward the player at x 10 and has not finished. By 2.8 s both
        // movers have reported once, and the ram is back at the origin.
        Assert.True(ram.transform.position.x > 1);
        TestScene.Seconds(1.5f);
        Assert.Equal(1, waved);
        Assert.Equal(1, rammed);
        Assert.Equal(Vector3.zero, ram.transform.position);
    }

    [Fact]
    public void TurretsAndLookersTurnTowardThePlayer()
    {
        Turret turret = null;
        SlerpToLookAt looker = null;
        Scene(() =>
        {
            turret = TestScene.Add<Turret>("Turret");
            turret.InvertLook = true;
            turret.MaxRot = 180;
            turret.MaxDeegresPerSecond = 90;
            looker = TestScene.Add<SlerpToLookAt>("Looker");
            looker.Target = player.transform;
            looker.RotationSpeed = 5;
        });
        TestScene.Seconds(0.5f);
        // At 90 degrees per second the turret is near 45 after 0.5 s and settles at 90, facing the
        // player on +x; the looker ends at 90 as well.
        Assert.InRange(turret.transform.eulerAngles.y, 40, 50);
        TestScene.Seconds(1);
        Assert.Equal(90, turret.transform.eulerAngles.y, 1);
        Assert.Equal(90, looker.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void RotatorsSpinAsSet()
    {
        RotateConstant constant = null;
        RotateStation station = null;
        Rotor2 rotor = null;
        Rigidbody tumbler = null;
        Scene(() =>
        {
            constant = TestScene.Add<RotateConstant>("Constant");
            constant.Speed = 30;
            station = TestScene.Add<RotateStation>("Station");
            rotor = TestScene.Add<Rotor2>("Rotor");
            rotor.rot_speed_x = Mathf.PI / 2;
            tumbler = TestScene.Add<Rigidbody>("Tumbler");
            tumbler.gameObject.AddComponent<RandomRotator>().tumble = 2;
        });
        TestScene.Seconds(1);
        // After 1 s, RotateConstant at speed 30 reaches 30 degrees about y and RotateStation
        // reaches 10 about z with its defaults; a rotor speed of pi/2 gives 90 degrees about y.
        Assert.Equal(30, constant.transform.eulerAngles.y, 0);
        Assert.Equal(10, station.transform.eulerAngles.z, 0);
        Assert.Equal(90, rotor.transform.eulerAngles.y, 0);
        // A tumble of 2 gives a nonzero angular velocity of at most 2.
        Assert.InRange(tumbler.angularVelocity.magnitude, 0.01f, 2);
    }

    [Fact]
    public void LooksFaceTheCameraScrollAndCopy()
    {
        billboard board = null;
        BillboardNew boardNew = null;
        ScrollTexture scroll = null;
        LineRenderer streak = null;
        Light spot = null;
        GameObject piece = null;
        Scene(() =>
        {
            board = TestScene.Add<billboard>("Board");
            board.MainCamera = Camera.main;
            // With the camera turned to 90 degrees, the billboard sits at 270 about y after a
            // second.
            Camera.main.transform.rotation = Quaternion.Euler(0, 90, 0);
            boardNew = TestScene.Add<BillboardNew>("BoardNew");
            boardNew.transform.position = new Vector3(0, 0, 10);
            scroll = TestScene.Add<ScrollTexture>("Scroll");
            scroll.gameObject.AddComponent<Renderer>();
            scroll.scrollSpeed = 2;
            streak = TestScene.Add<LineRenderer>("Streak");
            spot = streak.gameObject.AddComponent<Light>();
            spot.type = LightType.Spot;
            RandomizeLightStreak random = streak.gameObject.AddComponent<RandomizeLightStreak>();
            random.streakWidthRange = new Vector2(1, 3);
            piece = new GameObject("Tunnel");
            Renderer r = piece.AddComponent<Renderer>();
            r.lightmapIndex = 2;
            TestScene.Add<lightMapAssign>("Tunnels").prefab = piece;
            piece.transform.parent = null;
            Object.FindObjectOfType<lightMapAssign>().offset = new Vector3(0, 0, 5);
        });
        TestScene.Seconds(1);
        Assert.Equal(270, board.transform.eulerAngles.y, 0);
        // BillboardNew at (0, 0, 10) ends facing Vector3.back, toward the camera at z -10.
        Assert.InRange(Vector3.Angle(boardNew.transform.forward, Vector3.back), 0, 0.1f);
        // Scroll speed 2 for 1 s puts the texture's y offset at 2.
        Assert.Equal(2, scroll.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").y, 1);
        Assert.InRange(streak.startWidth, 1, 3);
        // The random width falls within the range of 1 to 3, and the spot angle is three times
        // that width; a width of 2 gives 6 degrees.
        Assert.Equal(streak.startWidth * 3, spot.spotAngle, 3);
        int copies = 0;
        foreach (Renderer r in Object.FindObjectsOfType<Renderer>())
            if (r.name == "Tunnel(Clone)" && r.lightmapIndex == 2)
                copies++;
        // lightMapAssign places four copies of the tunnel piece, and each keeps lightmap index 2.
        Assert.Equal(4, copies);
    }

    [Fact]
    public void ScaleAndParentChangesKeepTheWorldPose()
    {
        TestScene.Run(() => { });
        GameObject parent = new GameObject("Parent");
        parent.transform.position = new Vector3(5, 0, 0);
        GameObject child = new GameObject("Child");
        child.transform.parent = parent.transform;
        child.transform.localPosition = new Vector3(1, 0, 0);
        // Set(3) scales the child evenly to (3, 3, 3).
        child.AddComponent<ChangeScale>().Set(3);
        Assert.Equal(new Vector3(3, 3, 3), child.transform.localScale);
        parent.AddComponent<RemoveParent>().RemoveParentFromObj(child);
        parent.transform.position = Vector3.zero;
        Assert.Null(child.transform.parent);
        // The child keeps its world position of 5 + 1 = 6 after leaving its parent, even when the
        // parent then moves to the origin.
        Assert.Equal(new Vector3(6, 0, 0), child.transform.position);
    }
}
