/*
 * Tests that choices on the settings screen update GameSettings, mark the chosen option with a
 * "…Selected" text object and survive reloading the screen. They also check that volume and shadow
 * settings are applied when a level loads.
 */
using UnityEngine;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void ChoicesAreSavedAndShown()
    {
        TestScene.Game();
        TestScene.Load("settings");
        // After a reset the defaults are resolution scale 2 and touch control.
        Assert.Equal(2, GameSettings.ResolutionScale);
        Assert.NotNull(TestScene.Find<UnityEngine.UI.Text>("TouchControlSelected"));

        TestScene.Click("DragControl");
        TestScene.Click("ShadowsOff");
        // Resolution scale 3 is expected to set the screen width to 640.
        TestScene.Click("Resolution3");
        // One press gives quality 1, shown as "Low". A later press gives 2, "Medium".
        TestScene.Click("QualityUp");
        TestScene.Click("CameraFxToggle");

        Assert.Equal(1, GameSettings.ControlMethod);
        Assert.Null(TestScene.Find<UnityEngine.UI.Text>("TouchControlSelected"));
        Assert.NotNull(TestScene.Find<UnityEngine.UI.Text>("DragControlSelected"));
        Assert.False(GameSettings.Shadows);
        Assert.NotNull(TestScene.Find<UnityEngine.UI.Text>("ShadowsOffSelected"));
        Assert.Equal(3, GameSettings.ResolutionScale);
        Assert.Equal(640, Screen.width);
        Assert.NotNull(TestScene.Find<UnityEngine.UI.Text>("Resolution3Selected"));
        Assert.Equal(1, GameSettings.GameQuality);
        Assert.Equal("Low", TestScene.Text("Quality"));
        Assert.False(GameSettings.CameraFx);
        Assert.Equal("DISABLED", TestScene.Text("CameraFx"));

        // Going to the menu and back rebuilds the screen, so the marks must come from the saved
        // settings.
        TestScene.Load("menu");
        TestScene.Load("settings");
        Assert.NotNull(TestScene.Find<UnityEngine.UI.Text>("DragControlSelected"));
        Assert.Equal("DISABLED", TestScene.Text("CameraFx"));
        Assert.Equal(3, GameSettings.ResolutionScale);
        Assert.NotNull(TestScene.Find<UnityEngine.UI.Text>("Resolution3Selected"));

        TestScene.Click("QualityUp");
        TestScene.Load("menu");
        TestScene.Load("settings");
        Assert.Equal(2, GameSettings.GameQuality);
        Assert.Equal("Medium", TestScene.Text("Quality"));
    }

    [Fact]
    public void VolumesAndShadowsApplyInALevel()
    {
        // These values are set after the reset but before the game starts, so level1 reads them
        // when it loads.
        TestScene.Game(() =>
        {
            GameSettings.MusicAudio = 0.3f;
            GameSettings.SFXAudio = 0.6f;
            GameSettings.Shadows = false;
        });
        TestScene.Load("level1");
        Assert.Equal(0.3f, TestScene.Find<AudioSource>("Music").volume);
        Assert.Equal(0.6f, TestScene.Find<AudioSource>("Gun1").volume);
        Assert.Equal(LightShadows.None, TestScene.Find<Light>("Sun").shadows);

        // A fresh Game resets everything again, so the sun's shadows go back to Soft.
        TestScene.Game();
        TestScene.Load("level1");
        Assert.Equal(LightShadows.Soft, TestScene.Find<Light>("Sun").shadows);
    }
}
