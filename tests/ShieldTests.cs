/*
 * Tests the player shield's cycle of absorbing, regenerating, breaking and coming back, with its
 * bar and events. Also tests the old segmented shield bar, which swaps sprites.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShieldTests
{
    [Fact]
    public void TheShieldAbsorbsRegeneratesAndOnceBrokenTheNextHitEndsTheGame()
    {
        TestScene.Game();
        TestScene.Load("level1");
        Shield shield = Object.FindObjectOfType<Shield>();
        Image bar = TestScene.Find<Image>("ShieldBar");
        int offline = 0, online = 0;
        shield.OnShieldOffline.AddListener(() => offline++);
        shield.OnShieldOnline.AddListener(() => online++);

        shield.ApplyDamage(30);
        Assert.Equal(70, shield.ShieldHealth);
        // The bar fill follows health out of 100, so 70 gives 0.7.
        Assert.Equal(0.7f, bar.fillAmount, 3);
        Assert.True(Manager.Instance.TookDamage);
        // Regeneration waits about 2 s after a hit. Nothing comes back by 1.9 s, and 2–5 points
        // have returned by 2.9 s.
        TestScene.Seconds(1.9f);
        Assert.Equal(70, shield.ShieldHealth);
        TestScene.Seconds(1);
        Assert.InRange(shield.ShieldHealth, 72, 75);

        // An oversized hit stops health at 0 and raises the offline event once. The shield then
        // stays vulnerable for about 10 s.
        shield.ApplyDamage(500);
        Assert.Equal(0, shield.ShieldHealth);
        Assert.True(shield.Vulnerable);
        Assert.Equal(1, offline);
        TestScene.Seconds(9.9f);
        Assert.True(shield.Vulnerable);
        TestScene.Seconds(0.2f);
        Assert.False(shield.Vulnerable);
        Assert.Equal(1, online);

        // The first hit breaks the restored shield. The second one removes the player and brings
        // up the statistics.
        shield.ApplyDamage(500);
        shield.ApplyDamage(1);
        TestScene.Frames(1);
        Assert.Null(GameObject.FindWithTag("Player"));
        Assert.NotNull(TestScene.Find<GameStatistic>("Statistics"));
    }

    [Fact]
    public void TheOldShieldBarShowsASpritePerSegment()
    {
        ShieldUIOld bar = null;
        TestScene.Run(() =>
        {
            bar = TestScene.Add<ShieldUIOld>("Bar");
            bar.gameObject.AddComponent<Image>();
            // With 2 segments the top sprite shows, and SetSegment(1) switches to the first
            // sprite.
            bar.Segments = 2;
            bar.ShotSprites = new[] { new Sprite { name = "low" }, new Sprite { name = "high" } };
        });
        Assert.Equal("high", bar.GetComponent<Image>().sprite.name);
        bar.SetSegment(1);
        Assert.Equal("low", bar.GetComponent<Image>().sprite.name);
    }
}
