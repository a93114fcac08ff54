/*
 * Boots the engine from its first scene to check that saved settings are applied, the prompt text
 * blinks and a key press moves on to the menu. The second test builds its own boot scene from
 * frame limiters, a loader and a blinking label.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class IntroTests
{
    [Fact]
    public void SavedSettingsApplyAndAKeyOpensTheMenu()
    {
        TestScene.Reset();
        // A resolution scale of 2 gives a width of 960 pixels after one frame.
        GameSettings.ResolutionScale = 2;
        GameSettings.GameQuality = 4;
        Assets.Create();
        Scenes.Add();
        Engine.Start();
        TestScene.Frames(1);

        Assert.Equal(960, Screen.width);
        Assert.Equal(4, QualitySettings.GetQualityLevel());
        Assert.True(ADManager.Instance.Init);
        Color first = TestScene.Find<Text>("PressAnyKey").color;
        TestScene.Frames(30);
        Assert.NotEqual(first.r, TestScene.Find<Text>("PressAnyKey").color.r);
        Assert.Equal("intro", SceneManager.GetActiveScene().name);

        Input.PressAnyKey();
        TestScene.Frames(2);
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
        // ADManager still exists after the switch to the menu scene.
        Assert.True(ADManager.Instance != null);
    }

    [Fact]
    public void LimitersScaleTheScreenAndTheLoaderLoadsTheFirstScene()
    {
        Text label = null;
        TestScene.Reset();
        Engine.AddScene("boot", () =>
        {
            TestScene.Add<FrameLimiter>("Half");
            TestScene.Add<FrameLimiterB>("Quarter");
            TestScene.Add<LoadLevel>("Loader");
            label = TestScene.Add<Text>("Prompt");
            label.color = Color.white;
            label.gameObject.AddComponent<BlinkText>().PressAnyKeyText = label;
        });
        Engine.AddScene("scene_01", () => { });
        Engine.Start();
        Engine.Frame();

        // After one frame the limiters have set a 240 by 135 screen at 60 frames per second, and
        // the loader switches to scene_01 on the next frame.
        Assert.Equal(240, Screen.width);
        Assert.Equal(135, Screen.height);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.True(label.color.r < 1);
        Engine.Frame();
        Assert.Equal("scene_01", SceneManager.GetActiveScene().name);
    }
}
