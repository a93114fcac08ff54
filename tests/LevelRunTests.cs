using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LevelRunTests
{
    [Fact]
    public void TimelineSpawnsItsEnemyAndAKillScores()
    {
        DamagableStructure enemy = null;
        int started = 0;
        TestScene.Run(() =>
        {
            enemy = TestScene.Enemy(50, 25);
            TestScene.Prefab(enemy.gameObject, "Enemy");
            Timeline timeline = TestScene.Add<Timeline>("Timeline");
            var wave = new Timeline.TimelineEvent { Name = "Wave", StartAt = 1, Execute = true, ObjectsToSpawn = new[] { enemy.gameObject } };
            timeline.Events = new List<Timeline.TimelineEvent> { wave };
            TestScene.Prefab(timeline.gameObject, "Timeline");
            TestScene.Listen(wave.OnStarted, () => started++);
            GameSettings.TimelineToBePlayed = timeline.gameObject;
            TestScene.Add<Manager>("Manager");
        });

        Assert.Equal(1, Manager.Instance.maxEnemyAmount);
        Assert.Null(Object.FindObjectOfType<DamagableStructure>());
        TestScene.Seconds(1.1f);
        DamagableStructure copy = Object.FindObjectOfType<DamagableStructure>();
        Assert.NotNull(copy);
        Assert.Equal(1, started);
        Assert.Same(copy.transform, copy.MainObject);

        copy.ApplyDamage(60);
        TestScene.Frames(1);
        Assert.True(copy == null);
        Assert.Equal(25, Manager.Instance.GameScore.GetScore());
        Assert.Equal(1, Manager.Instance.EnemiesKilled);
    }
}
