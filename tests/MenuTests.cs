/*
 * Drives the menu scene through button clicks to check level, sector and difficulty selection
 * against the profile's points and saved medals. Open gives profile 0 its points before loading
 * the menu, and Medals writes medal flags into PlayerPrefs before loading.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static void Medals(string scene, int sector, int diff, int count)
    {
        // Each key joins scene, sector and difficulty with underscores, then adds a medal name and
        // a trailing 0; Medals("level1", 0, 1, 2) sets level1_0_1halfKilled0 and
        // level1_0_1allKilled0 to 1.
        string[] keys = { "halfKilled", "allKilled", "finishedLevel", "tookDamage" };
        for (int i = 0; i < count; i++)
            PlayerPrefs.SetInt(scene + "_" + sector + "_" + diff + keys[i] + "0", 1);
    }

    static void Open(int points)
    {
        TestScene.Game(() => new Profile(0).Points = points);
        TestScene.Load("menu");
    }

    [Fact]
    public void PlayStoresTheChosenSectorAndLoadsItsLevel()
    {
        // With 2 points the menu opens on level1, Sector 2. Play after stepping back stores the
        // zero-based sector 0 and that sector's timeline, and the level loads on the next frame.
        Open(2);
        Assert.Equal("level1", TestScene.Text("Level"));
        Assert.Equal("Sector 2", TestScene.Text("Sector"));
        TestScene.Click("PrevSector");
        Assert.Equal("Sector 1", TestScene.Text("Sector"));

        TestScene.Click("Play");
        Assert.Equal(0, GameSettings.CurrentSector);
        Assert.Equal("TimelineLevel1Sector1", GameSettings.TimelineToBePlayed.name);
        TestScene.Frames(1);
        Assert.Equal("level1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LevelsAndSectorsOpenByPoints()
    {
        Open(4);
        Assert.Equal("level2", TestScene.Text("Level"));
        // NextLevel on the last unlocked level and PrevLevel on the first leave the choice
        // unchanged.
        TestScene.Click("NextLevel");
        Assert.Equal("level2", TestScene.Text("Level"));
        TestScene.Click("PrevLevel");
        Assert.Equal("level1", TestScene.Text("Level"));
        TestScene.Click("PrevLevel");
        Assert.Equal("level1", TestScene.Text("Level"));
        TestScene.Click("NextSector");
        Assert.Equal("Sector 2", TestScene.Text("Sector"));
        // Changing level resets the sector to Sector 1.
        TestScene.Click("NextLevel");
        Assert.Equal("level2", TestScene.Text("Level"));
        Assert.Equal("Sector 1", TestScene.Text("Sector"));
        GameLevel level2 = TestScene.Find<MainMenu>("MainMenu").LevelM.Levels[1];
        // A second sector needing 4 points is added to level2, so the next clicks show that going
        // back to level1 also resets the sector.
        level2.LevelSectors = new[] { level2.LevelSectors[0], new Sector { SectorName = "Sector 2", PointsTillUnlocked = 4 } };
        TestScene.Click("NextSector");
        TestScene.Click("PrevLevel");
        Assert.Equal("level1", TestScene.Text("Level"));
        Assert.Equal("Sector 1", TestScene.Text("Sector"));

        // With 1 point nothing past level1, Sector 1 opens.
        Open(1);
        Assert.Equal("level1", TestScene.Text("Level"));
        Assert.Equal("Sector 1", TestScene.Text("Sector"));
        TestScene.Click("NextLevel");
        TestScene.Click("NextSector");
        Assert.Equal("level1", TestScene.Text("Level"));
        Assert.Equal("Sector 1", TestScene.Text("Sector"));
    }

    [Fact]
    public void AHigherTierNeedsAllFourMedalsOfTheOneBelow()
    {
        Open(0);
        TestScene.Click("NextDifficulty");
        Assert.Equal("Copper", TestScene.Text("Difficulty"));
        Assert.Equal(1, GameSettings.DifficultyState);
        // Copper is difficulty state 1, and its damage factor turns 10 into 15.
        Assert.Equal(15f, DifficultyFactor.CalculateDamage(10));
        TestScene.Click("NextDifficulty");
        Assert.Equal("Copper", TestScene.Text("Difficulty"));
        TestScene.Click("PrevDifficulty");
        Assert.Equal("Iron", TestScene.Text("Difficulty"));

        TestScene.Game(() =>
        {
            // Four medals at tier 1 and three at tier 2 unlock Silver but not the tier above;
            // Medal3 shows Silver and Medal4 stays empty.
            Medals("level1", 0, 1, 4);
            Medals("level1", 0, 2, 3);
        });
        TestScene.Load("menu");
        TestScene.Click("NextDifficulty");
        TestScene.Click("NextDifficulty");
        Assert.Equal("Silver", TestScene.Text("Difficulty"));
        Assert.Equal("Silver", TestScene.Find<Image>("Medal3").sprite.name);
        Assert.Equal("StarEmpty", TestScene.Find<Image>("Medal4").sprite.name);
        TestScene.Click("NextDifficulty");
        Assert.Equal("Silver", TestScene.Text("Difficulty"));

        // Changing sector keeps the chosen tier.
        TestScene.Click("PrevSector");
        Assert.Equal("Silver", TestScene.Text("Difficulty"));
    }
}
