/*
 * Tests of the profile screen and of the Profile store. Each UI test clears the game through
 * TestScene.Game, can seed profile values before the game starts, loads the "profiles" scene and
 * then drives its controls by object name. Results are read back through new Profile instances, so
 * the tests expect values to persist outside any one Profile object.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProfilesTests
{
    /// <summary>
    /// The before callback runs after the reset but before the game starts, so the seeded values
    /// are already stored when the screen first reads them.
    /// </summary>
    static void Open(System.Action before = null)
    {
        TestScene.Game(before);
        TestScene.Load("profiles");
    }

    [Fact]
    public void SlotsShowTypedNamesSelectionAndReset()
    {
        // Profile index 1 is shown by the objects whose names end in "2". UI names count from one,
        // while Profile indexes count from zero.
        Open(() =>
        {
            new Profile(1).Cash = 75;
            new Profile(1).Points = 2;
        });
        Assert.Equal("Cash 75", TestScene.Text("Cash2"));
        Assert.Equal("Points 2", TestScene.Text("Points2"));

        TestScene.Find<InputField>("Name1").text = "Maya";
        // One frame passes before the typed name is read back from profile 0.
        TestScene.Frames(1);
        Assert.Equal("Maya", new Profile(0).Name);

        TestScene.Click("Select2");
        Assert.Equal(1, GameSettings.SelectedProfile);
        Assert.Null(TestScene.Find<Text>("NotSelected2"));
        Assert.NotNull(TestScene.Find<Text>("NotSelected1"));

        TestScene.Click("Reset2");
        Assert.Equal("Reset profile", TestScene.Text("DialogTitle"));
        // While the dialog is open the cash is still 75. Only pressing "Yes" clears it.
        Assert.Equal(75, new Profile(1).Cash);
        TestScene.Click("Yes");
        Assert.Equal(0, new Profile(1).Cash);
        Assert.Equal("Cash 0", TestScene.Text("Cash2"));
        Assert.Null(TestScene.Find<DialogUI>("Dialog"));
    }

    [Fact]
    public void AvatarsAreTakenFreeOrBoughtWithCash()
    {
        Open();
        Dropdown avatar = TestScene.Find<Dropdown>("Avatar1");
        // With no cash the purchase dialog's Yes button is disabled, and pressing No must leave
        // profile 0 on avatar 0.
        avatar.value = 1;
        Assert.False(TestScene.Find<Button>("Yes").interactable);
        TestScene.Click("No");
        TestScene.Frames(1);
        Assert.Equal(0, new Profile(0).AvatarID);

        // With 600 cash the purchase goes through and leaves 100, so the avatar costs 500 (600 −
        // 500 = 100).
        new Profile(0).Cash = 600;
        avatar.value = 1;
        Assert.True(TestScene.Find<Button>("Yes").interactable);
        TestScene.Click("Yes");
        TestScene.Frames(1);
        Assert.Equal(100, new Profile(0).Cash);
        Assert.Equal(1, new Profile(0).AvatarID);
        Assert.Equal(1, avatar.value);

        // Once avatar 1 is unlocked, switching away and back changes AvatarID directly and opens
        // no dialog.
        avatar.value = 0;
        Assert.Equal(0, new Profile(0).AvatarID);
        Assert.Null(TestScene.Find<DialogUI>("Dialog"));
        avatar.value = 1;
        Assert.Equal(1, new Profile(0).AvatarID);
    }

    [Fact]
    public void AnAvatarNeedingPointsIsRefusedWhateverTheCash()
    {
        Open(() =>
        {
            new Profile(0).Cash = 5000;
            new Profile(0).Points = 3;
        });
        // The test expects Yes to stay disabled with 3 points even though the profile has 5000
        // cash.
        TestScene.Find<Dropdown>("Avatar1").value = 2;
        Assert.False(TestScene.Find<Button>("Yes").interactable);
    }

    [Fact]
    public void ResetClearsResultsOnlyOfSectorsThePointsUnlocked()
    {
        TestScene.Game();
        Profile p = new Profile(0);
        p.Points = 2;
        p.Cash = 40;
        p.UnlockAvatar(1);
        // Four result keys are seeded. After the reset only the two level1_1 keys ending in 0 are
        // expected to be cleared; the level2 key and the key ending in 1 must keep their values.
        PlayerPrefs.SetInt("level1_1_0allKilled0", 1);
        PlayerPrefs.SetFloat("level1_1_3score0", 500);
        PlayerPrefs.SetInt("level2_0_0allKilled0", 1);
        PlayerPrefs.SetInt("level1_1_0allKilled1", 1);

        // The reset is also expected to set cash to 0 and lock avatar 1 again, while avatar 0
        // stays unlocked.
        p.Reset(Assets.LevelManager, 3);

        Assert.Equal(0, p.Cash);
        Assert.False(p.IsAvatarUnlocked(1));
        Assert.True(p.IsAvatarUnlocked(0));
        Assert.Equal(0, PlayerPrefs.GetInt("level1_1_0allKilled0"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("level1_1_3score0"));
        Assert.Equal(1, PlayerPrefs.GetInt("level2_0_0allKilled0"));
        Assert.Equal(1, PlayerPrefs.GetInt("level1_1_0allKilled1"));
    }
}
