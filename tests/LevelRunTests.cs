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
        Scenes.Run(() =>
        {
            enemy = Scenes.Enemy(50, 25);
            Scenes.Prefab(enemy.gameObject, "Enemy");
            Timeline timeline = Scenes.Add<Timeline>("Timeline");
            var wave = new Timeline.TimelineEvent { Name = "Wave", StartAt = 1, Execute = true, ObjectsToSpawn = new[] { enemy.gameObject } };
            timeline.Events = new List<Timeline.TimelineEvent> { wave };
            Scenes.Prefab(timeline.gameObject, "Timeline");
            Scenes.Listen(wave.OnStarted, () => started++);
            GameSettings.TimelineToBePlayed = timeline.gameObject;
            Scenes.Add<Manager>("Manager");
        });

        Assert.Equal(1, Manager.Instance.maxEnemyAmount);
        Assert.Null(Object.FindObjectOfType<DamagableStructure>());
        Scenes.Seconds(1.1f);
        DamagableStructure copy = Object.FindObjectOfType<DamagableStructure>();
        Assert.NotNull(copy);
        Assert.Equal(1, started);
        Assert.Same(copy.transform, copy.MainObject);

        copy.ApplyDamage(60);
        Scenes.Frames(1);
        Assert.True(copy == null);
        Assert.Equal(25, Manager.Instance.GameScore.GetScore());
        Assert.Equal(1, Manager.Instance.EnemiesKilled);
    }
}
