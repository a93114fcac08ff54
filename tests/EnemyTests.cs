/*
 * Checks what a lethal hit on an enemy structure does: health scaled by the difficulty factors,
 * score, kill count, the explosion taken from its pool and the weapon pickup it drops. A second
 * test checks which structures the Manager removes and counts.
 */
using PathologicalGames;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    [Fact]
    public void AnEnemyScaledByDifficultyExplodesDropsAPodAndScores()
    {
        TestScene.Game();
        TestScene.Load("level1");
        DifficultyFactor.UpdateDifficulty(new DifficultyLevel { EnemyHealthFactor = 2, ScoreFactor = 1.5f, CashFactor = 1, DamageFactor = 1 });
        DamagableStructure enemy = Object.Instantiate(Assets.Enemy, new Vector3(0, 0, 30), Quaternion.identity).GetComponent<DamagableStructure>();
        TestScene.Frames(1);
        Assert.Equal(60, enemy.Health);
        Assert.Equal(60, enemy.MaxHealth);

        // 59 damage leaves 1 of 60 health and the next 5 destroy it; the third hit lands on a
        // structure already destroyed and must not add a second kill.
        enemy.ApplyDamage(59);
        Assert.False(enemy.Destroyed);
        enemy.ApplyDamage(5);
        Assert.True(enemy.Destroyed);
        enemy.ApplyDamage(5);
        TestScene.Frames(1);

        Assert.True(enemy == null);
        Assert.Equal(150, Manager.Instance.GameScore.GetScore());
        Assert.Equal(1, Manager.Instance.EnemiesKilled);
        Assert.True(PoolManager.Pools["Explosions"].transform.childCount == 1);
        Assert.NotNull(GameObject.FindWithTag("PickupWeapon2"));
    }

    [Fact]
    public void StructuresOutsideTheCountOrNotDamagableAreLeft()
    {
        DamagableStructure shielded = null, extra = null, headless = null;
        TestScene.Run(() =>
        {
            TestScene.Add<Manager>("Manager");
            shielded = TestScene.Enemy(10, 5);
            // Turning off isDamagable keeps shielded alive through 20 damage, and a null
            // MainObject keeps headless in the scene as well.
            shielded.isDamagable = false;
            extra = TestScene.Enemy(10, 5);
            extra.AddToKillCounter = false;
            headless = TestScene.Enemy(10, 5);
            headless.MainObject = null;
        });
        shielded.ApplyDamage(20);
        extra.ApplyDamage(20);
        headless.ApplyDamage(20);
        TestScene.Frames(1);
        Assert.True(shielded != null);
        Assert.True(extra == null);
        Assert.True(headless != null);
        Assert.Equal(1, Manager.Instance.EnemiesKilled);
        Assert.Equal(10, Manager.Instance.GameScore.GetScore());
    }
}
