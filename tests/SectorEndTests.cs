/*
 * End-of-sector tests. A sector is started from the menu by clicking buttons, frames are stepped
 * through its timeline, and the results screen, saved profile and stored sector score are then
 * checked. A game over caused by breaking the shield is tested too, along with scene-loading
 * buttons in two scenes built by hand.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SectorEndTests
{
    /// <summary>
    /// Plays level 1, sector 1 at Iron from the menu, killing up to kills enemies as they come, until the
    /// timeline ends.
    /// </summary>
    static void Play(int kills)
    {
        TestScene.Load("menu");
        TestScene.Click("PrevLevel");
        TestScene.Click("PrevDifficulty");
        TestScene.Click("Play");
        TestScene.Frames(2);
        // 1230 frames is 20.5 s at 60 frames per second. In each frame kills goes to the first
        // live enemies found, so at most kills enemies die over the whole run.
        for (int i = 0; i < 1230; i++)
        {
            foreach (DamagableStructure enemy in Object.FindObjectsOfType<DamagableStructure>())
                if (kills > 0 && !enemy.Destroyed)
                {
                    enemy.ApplyDamage(1000);
                    kills--;
                }
            Engine.Frame();
        }
    }

    [Fact]
    public void AFinishedSectorAwardsMedalsOnceAndMultipliesCashAndScore()
    {
        TestScene.Game();
        // Three kills give 1200 score and 1200 cash with a 100% kill ratio. The test expects four
        // Iron medals and 4 points on the profile.
        Play(3);
        Assert.Equal("1200", TestScene.Text("FinalScore"));
        Assert.Equal("1200", TestScene.Text("CashEarned"));
        Assert.Equal("100", TestScene.Text("KillRatio"));
        Assert.Equal("3", TestScene.Text("EnemiesDestroyed"));
        Assert.Equal(4, System.Array.FindAll(Object.FindObjectsOfType<MedalUI>(), m => m.MedalImage.sprite == Assets.Iron).Length);
        Assert.Equal(4, new Profile(0).Points);
        Assert.Equal(1200, new Profile(0).Cash);
        Assert.Equal(1200f, new Profile(0).GetScoreForSector(Assets.LevelManager.GetComponent<LevelsManager>(), 0, 0, 0));

        // Continue returns to the menu on the next frame, so the same sector can be played again.
        TestScene.Click("Continue");
        TestScene.Frames(1);
        Assert.Equal("menu", SceneManager.GetActiveScene().name);

        // Replaying with two kills scores 400 and shows no medals, and the points stay at 4. Cash
        // adds up (1200 + 400 = 1600), but the stored sector score stays 1200.
        Play(2);
        Assert.Equal("400", TestScene.Text("FinalScore"));
        Assert.Empty(Object.FindObjectsOfType<MedalUI>());
        Assert.Equal(4, new Profile(0).Points);
        Assert.Equal(1600, new Profile(0).Cash);
        Assert.Equal(1200f, new Profile(0).GetScoreForSector(Assets.LevelManager.GetComponent<LevelsManager>(), 0, 0, 0));
    }

    [Fact]
    public void GameOverSavesTheRunOnceAndRestartPlaysAgain()
    {
        TestScene.Game();
        TestScene.Load("menu");
        TestScene.Click("Play");
        TestScene.Frames(2);
        // The score is added directly. The first hit breaks the shield and the extra point of
        // damage ends the game.
        Manager.Instance.GameScore.AddScore(50);
        Shield shield = Object.FindObjectOfType<Shield>();
        shield.ApplyDamage(1000);
        shield.ApplyDamage(1);
        TestScene.Frames(2);
        Assert.Equal(50, new Profile(0).Cash);
        Assert.Equal(50f, PlayerPrefs.GetFloat("level1_0_0score0"));
        Assert.Equal("50", TestScene.Text("FinalScore"));
        // Time is expected to run at normal speed on the game-over screen.
        Assert.Equal(1f, Time.timeScale);
        // Another 1230 frames must not save the run again, so cash and the stored score both stay
        // 50.
        TestScene.Frames(1230);
        Assert.Equal(50, new Profile(0).Cash);
        Assert.Equal(50f, PlayerPrefs.GetFloat("level1_0_0score0"));

        TestScene.Click("Restart");
        TestScene.Frames(1);
        Assert.Equal("level1", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.FindWithTag("Player"));
        Assert.Equal(0, Manager.Instance.GameScore.GetScore());
    }

    [Fact]
    public void ButtonsLoadByIndexOrNameAndPointsShowTheirId()
    {
        PointUI point = null;
        // A plain reset with hand-built scenes replaces the game's scenes. "first" is added first
        // and "second" is loaded by index 1.
        TestScene.Reset();
        Engine.AddScene("first", () =>
        {
            point = TestScene.Add<PointUI>("Point");
            point.TextUI = TestScene.Add<UnityEngine.UI.Text>("Text");
            point.ID_UI = TestScene.Add<UnityEngine.UI.Text>("Id");
            TestScene.Add<ButtonNextLevel>("Next");
            TestScene.Add<LoadScene>("Load");
        });
        Engine.AddScene("second", () => TestScene.Add<ButtonNextLevel>("Next"));
        Engine.Start();
        point.Show("No Damage", 3);
        Assert.Equal("3", point.ID_UI.text);
        Assert.Equal("No Damage", point.TextUI.text);

        // Each load takes effect on the next frame. The Next button is looked up again because the
        // scene that held the old one is gone.
        TestScene.Find<ButtonNextLevel>("Next").NextLevelButton(1);
        Engine.Frame();
        Assert.Equal("second", SceneManager.GetActiveScene().name);
        TestScene.Find<ButtonNextLevel>("Next").NextLevelButton("first");
        Engine.Frame();
        Assert.Equal("first", SceneManager.GetActiveScene().name);
        TestScene.Find<LoadScene>("Load").Load(1);
        Engine.Frame();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }
}
