/*
 * Tests the rewarded ads. The menu ad pays ten times profile 0's Points, then cools down, and the
 * cooldown holds across scene loads. The in-game ad pays the run's CashEarned to the profile and
 * shows by chance. Finishing a level makes the next level load write an ad line to the console.
 */
using UnityEngine;
using Xunit;

public class AdTests
{
    [Fact]
    public void TheMenuAdPaysPointsTimesTenOncePerCooldown()
    {
        TestScene.Game(() => new Profile(0).Points = 3);
        TestScene.Load("menu");
        Assert.Equal("", TestScene.Text("NextAdIn"));

        TestScene.Click("WatchAd");
        Assert.Equal(30, new Profile(0).Cash);
        TestScene.Frames(1);
        // After one frame the countdown reads 8, a colon and digits, and a second click pays
        // nothing.
        Assert.Matches("^8:[0-9]+$", TestScene.Text("NextAdIn"));
        TestScene.Click("WatchAd");
        Assert.Equal(30, new Profile(0).Cash);

        TestScene.Load("profiles");
        TestScene.Load("menu");
        TestScene.Click("WatchAd");
        Assert.Equal(30, new Profile(0).Cash);
    }

    [Fact]
    public void TheInGameAdPaysTheRunsCashAgainAndAppearsByChance()
    {
        RewardedADGame ad = null;
        TestScene.Run(() =>
        {
            TestScene.Add<Manager>("Manager");
            ad = TestScene.Add<RewardedADGame>("DoubleCash");
            ad.gameObject.SetActive(false);
        });
        Advertisement();
        Manager.Instance.CashEarned = 120;
        ad.ShowRewardedAd();
        Assert.Equal(120, new Profile(0).Cash);

        int shown = 0;
        for (int i = 0; i < 200; i++)
        {
            ad.gameObject.SetActive(false);
            ad.Appear(25);
            if (ad.gameObject.activeSelf)
                shown++;
        }
        // Appear(25) should show the ad in about a quarter of tries: 50 of 200 are expected, and
        // 25 to 75 are accepted.
        Assert.InRange(shown, 25, 75);
        ad.gameObject.SetActive(false);
        ad.Appear(0);
        Assert.False(ad.gameObject.activeSelf);
    }

    static void Advertisement()
    {
        UnityEngine.Advertisements.Advertisement.Initialize("1", true);
    }

    [Fact]
    public void LeavingAFinishedLevelShowsAnAd()
    {
        TestScene.Game();
        TestScene.Load("level1");
        System.IO.StringWriter log = new System.IO.StringWriter();
        System.Console.SetOut(log);
        try
        {
            Manager.Instance.LoadLevel(1);
            Assert.DoesNotContain("Ad shown", log.ToString());
            Manager.Instance.OnFinishedSectorPhase1();
            Manager.Instance.LoadLevel(1);
            Assert.Contains("Ad shown: video", log.ToString());
        }
        finally
        {
            // Console output is redirected to catch the ad line, so it is put back even when an
            // assertion fails.
            System.Console.SetOut(new System.IO.StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
        }
    }
}
