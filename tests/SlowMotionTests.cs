/*
 * Tests that lifting the finger in level1 slows time toward 0.01 and that touching again brings it
 * back to 1. Also tests that pause stops time and the ship until Resume.
 */
using UnityEngine;
using Xunit;

public class SlowMotionTests
{
    [Fact]
    public void LiftingTheFingerSlowsTimeAndPauseStopsIt()
    {
        TestScene.Game();
        TestScene.Load("level1");
        InGameMenuManager menu = TestScene.Find<InGameMenuManager>("GameMenu");
        TestScene.Frames(30);
        Assert.Equal(1f, Time.timeScale);

        // Five frames of touch, then a release; ten frames later time is already part of the way
        // down.
        Input.SetTouch(new Vector2(960, 300));
        TestScene.Frames(5);
        Input.ReleaseTouch();
        TestScene.Frames(10);
        Assert.True(menu.IsCrawl);
        Assert.InRange(Time.timeScale, 0.1f, 0.9f);
        // After 300 frames the scale has settled at exactly 0.01.
        TestScene.Frames(300);
        Assert.Equal(0.01f, Time.timeScale);

        Input.SetTouch(new Vector2(960, 300));
        TestScene.Frames(200);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(menu.IsCrawl);

        TestScene.Click("Pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(TestScene.Find<UnityEngine.UI.Button>("Resume"));
        float shipZ = GameObject.FindWithTag("Player").transform.position.z;
        // A touch while paused must not move the ship along z.
        TestScene.TouchAt(new Vector3(0, 0, 2));
        TestScene.Frames(30);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(shipZ, GameObject.FindWithTag("Player").transform.position.z);
        TestScene.Click("Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(TestScene.Find<UnityEngine.UI.Button>("Resume"));
    }
}
