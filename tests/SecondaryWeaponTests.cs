/*
 * Tests of the secondary weapon in level1 and of the old sprite-based energy bar. Level() clears
 * the game, loads level1 and finds the weapon by name, and targets are spawned as copies of an
 * enemy prefab. Time advances through Seconds, which runs ceil(s × 60) frames, so 0.6 s is 36
 * frames.
 */
using UnityEngine;
using Xunit;

public class SecondaryWeaponTests
{
    static SecondaryWeapon Level()
    {
        TestScene.Game();
        TestScene.Load("level1");
        return TestScene.Find<SecondaryWeapon>("SecondaryWeapon");
    }

    /// <summary>
    /// Counts UI images whose names are a prefab name plus "(Clone)". The tests use it to read how
    /// many energy boxes are filled and how many are empty.
    /// </summary>
    static int Boxes(string name)
    {
        int n = 0;
        foreach (UnityEngine.UI.Image box in Object.FindObjectsOfType<UnityEngine.UI.Image>())
            if (box.name == name + "(Clone)")
                n++;
        return n;
    }

    [Fact]
    public void AutoModeLocksATargetAndItsBeamHitsOnArrival()
    {
        SecondaryWeapon weapon = Level();
        DamagableStructure target = TestScene.Target(100, weapon.transform.position + new Vector3(0.5f, 0, 15));
        // Within 0.6 s auto mode locks the target and spends one of its six shots. The extra frame
        // lets the boxes show five filled and one empty, and the target's health is still 100.
        TestScene.Seconds(0.6f);
        Assert.Equal(5, weapon.LeftShots);
        Assert.NotNull(TestScene.Find<UnityEngine.UI.Image>("LockOn(Clone)"));
        TestScene.Frames(1);
        Assert.Equal(5, Boxes("EnergyBoxFilled"));
        Assert.Equal(1, Boxes("EnergyBoxEmpty"));
        Assert.Equal(100, target.Health);

        // After 1.3 s more the beam exists but has not hit yet. One second later at least 20
        // damage has landed.
        TestScene.Seconds(1.3f);
        Assert.Equal(100, target.Health);
        Assert.NotNull(Object.FindObjectOfType<BeamFollow>());
        TestScene.Seconds(1);
        Assert.True(target.Health <= 80);
    }

    [Fact]
    public void ManualModeHoldsFireAndShotsRecharge()
    {
        SecondaryWeapon weapon = Level();
        weapon.SwitchMode();
        Assert.Equal(SecondaryWeapon.Mode.Manual, weapon.LockMode);
        TestScene.Target(100, weapon.transform.position + new Vector3(0, 0, 15));
        // In manual mode nothing fires at the target, so all six shots remain.
        TestScene.Seconds(1);
        Assert.Equal(6, weapon.LeftShots);

        // Shots come back one at a time: from 4, the fifth arrives within 2.1 s (126 frames) and
        // the sixth within 6 s more.
        weapon.LeftShots = 4;
        TestScene.Seconds(2.1f);
        Assert.Equal(5, weapon.LeftShots);
        TestScene.Seconds(6);
        Assert.Equal(6, weapon.LeftShots);

        // TryFire is expected to spend a shot and create a beam with no DropdownEffect set.
        weapon.DropdownEffect = null;
        weapon.TryFire();
        Assert.Equal(5, weapon.LeftShots);
        Assert.NotNull(Object.FindObjectOfType<BeamFollow>());
    }

    [Fact]
    public void TheOldEnergyBarShowsOneSpritePerShot()
    {
        EnergyLevelOld bar = null;
        TestScene.Run(() =>
        {
            bar = TestScene.Add<EnergyLevelOld>("Energy");
            bar.gameObject.AddComponent<UnityEngine.UI.Image>();
            // With LeftShots at 2 the image shows the second sprite. Adding a shot moves it to
            // "three", and two removals bring it back to "one".
            bar.LeftShots = 2;
            bar.ShotSprites = new[] { new Sprite { name = "one" }, new Sprite { name = "two" }, new Sprite { name = "three" } };
        });
        UnityEngine.UI.Image img = bar.GetComponent<UnityEngine.UI.Image>();
        Assert.Equal("two", img.sprite.name);
        bar.OnShotAdded();
        Assert.Equal("three", img.sprite.name);
        bar.OnShotRemoved();
        bar.OnShotRemoved();
        Assert.Equal("one", img.sprite.name);
    }
}
