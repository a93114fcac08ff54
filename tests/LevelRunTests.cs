/*
 * Runs timelines, attack waves and sector-end helpers under a Manager and steps game time to check
 * when enemies appear and when completion events fire. Timeline events spawn copies of a
 * registered enemy prefab at their StartAt time, and each event's Level is weighed against the
 * chosen difficulty. The Manager reads its enemy total from the timeline. AttackWave is driven
 * directly to show that its clear event waits for SpawnEnded.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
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
            // Making the enemy a prefab takes it out of the scene, which is why no
            // DamagableStructure is found before the event fires at 1 s.
            TestScene.Prefab(enemy.gameObject, "Enemy");
            Timeline timeline = TestScene.Add<Timeline>("Timeline");
            var wave = new Timeline.TimelineEvent { Name = "Wave", StartAt = 1, Execute = true, ObjectsToSpawn = new[] { enemy.gameObject } };
            timeline.Events = new List<Timeline.TimelineEvent> { wave };
            TestScene.Prefab(timeline.gameObject, "Timeline");
            TestScene.Listen(wave.OnStarted, () => started++);
            GameSettings.TimelineToBePlayed = timeline.gameObject;
            TestScene.Add<Manager>("Manager");
        });

        // The Manager takes its enemy total from the timeline set in GameSettings: one event that
        // spawns one enemy.
        Assert.Equal(1, Manager.Instance.maxEnemyAmount);
        Assert.Null(Object.FindObjectOfType<DamagableStructure>());
        TestScene.Seconds(1.1f);
        DamagableStructure copy = Object.FindObjectOfType<DamagableStructure>();
        Assert.NotNull(copy);
        Assert.Equal(1, started);
        // The copy's MainObject points at the copy itself; 60 damage exceeds its 50 health,
        // removes it and scores 25.
        Assert.Same(copy.transform, copy.MainObject);

        copy.ApplyDamage(60);
        TestScene.Frames(1);
        Assert.True(copy == null);
        Assert.Equal(25, Manager.Instance.GameScore.GetScore());
        Assert.Equal(1, Manager.Instance.EnemiesKilled);
    }

    static Timeline.TimelineEvent Event(string name, float at, int level, params GameObject[] spawn)
    {
        // Spawns within an event are 0.5 s apart, and fresh UnityEvents give the listeners below
        // something to attach to.
        return new Timeline.TimelineEvent { Name = name, StartAt = at, Execute = true, Level = level, ObjectsToSpawn = spawn, ObjectsSpawnDelay = 0.5f, OnStarted = new UnityEvent(), OnWholeWaveDestroyed = new UnityEvent() };
    }

    [Fact]
    public void EventsRunInOrderUnderTheirParentAtThisDifficulty()
    {
        Timeline timeline = null;
        int cleared = 0, started = 0;
        TestScene.Run(() =>
        {
            GameSettings.DifficultyState = 1;
            GameObject enemy = TestScene.Enemy(10, 1).gameObject;
            TestScene.Prefab(enemy, "Enemy");
            GameObject anchor = new GameObject("Anchor");
            anchor.tag = "Anchor";
            anchor.transform.position = new Vector3(0, 0, 10);
            timeline = TestScene.Add<Timeline>("Timeline");
            timeline.Events = new List<Timeline.TimelineEvent>
            {
                Event("Wave", 1, 0, enemy, enemy), Event("Hard", 2, 1, enemy), Event("Harder", 2, 2, enemy), Event("Stopped", 3, 0, enemy, enemy),
            };
            timeline.Events[0].ObjectsParentTag = "Anchor";
            timeline.Events[3].Stopped = true;
            timeline.Events[3].Execute = true;
            TestScene.Listen(timeline.Events[0].OnWholeWaveDestroyed, () => cleared++);
            timeline.Events[0].OnStarted.AddListener(() => started++);
            TestScene.Add<Manager>("Manager");
        });

        // At difficulty 1 the count covers Wave, Hard and Stopped but not Harder: 2 + 1 + 2 = 5.
        Assert.Equal(5, timeline.NumberOfStructuresToBeDestroyed());
        // A paused second spawns nothing. After resuming, the first spawn appears within 1.1 s at
        // the anchor's position (0, 0, 10), and the second follows 0.5 s later.
        timeline.Pause();
        TestScene.Seconds(1);
        Assert.Empty(Object.FindObjectsOfType<DamagableStructure>());
        timeline.Resume();
        TestScene.Seconds(1.1f);
        DamagableStructure[] first = Object.FindObjectsOfType<DamagableStructure>();
        Assert.Single(first);
        Assert.Equal(1, started);
        Assert.Equal(new Vector3(0, 0, 10), first[0].transform.position);
        TestScene.Seconds(0.5f);
        first[0].ApplyDamage(10);
        Assert.Equal(0, cleared);
        // The clear event waits for both of Wave's enemies; killing only the first leaves cleared
        // at 0.
        Object.FindObjectsOfType<DamagableStructure>()[1].ApplyDamage(10);
        TestScene.Seconds(0.6f);
        Assert.Equal(1, cleared);

        TestScene.Seconds(4);
        Assert.Single(Object.FindObjectsOfType<DamagableStructure>());
        // One enemy remains, which fits Hard spawning while Harder and the stopped event add none;
        // currentEvent ends at 4, one past the last of the four events.
        Assert.Equal(5, timeline.currentEvent + 1);
    }

    [Fact]
    public void AWaveClearsOnceAfterSpawningEnds()
    {
        DamagableStructure a = null, b = null, late = null;
        TestScene.Run(() =>
        {
            TestScene.Add<Manager>("Manager");
            a = TestScene.Enemy(1, 0);
            b = TestScene.Enemy(1, 0);
            late = TestScene.Enemy(1, 0);
        });
        int cleared = 0;
        AttackWave wave = new AttackWave { OnWholeWaveCleared = new UnityEvent() };
        wave.OnWholeWaveCleared.AddListener(() => cleared++);
        wave.AddStructure(a);
        wave.AddStructure(b);
        a.ApplyDamage(1);
        b.ApplyDamage(1);
        Assert.Equal(0, cleared);
        // Destroying every structure is not enough: the clear event fires once SpawnEnded is
        // called, and a structure added later is counted in DestroyedStructures without firing the
        // event again.
        wave.SpawnEnded();
        Assert.Equal(1, cleared);
        wave.AddStructure(late);
        late.ApplyDamage(1);
        Assert.Equal(1, cleared);
        Assert.Equal(3, wave.DestroyedStructures);

        // With no event assigned and no structures, SpawnEnded still marks the wave as destroyed.
        AttackWave unheard = new AttackWave();
        unheard.SpawnEnded();
        Assert.True(unheard.WholeWaveDestroyed);
    }

    [Fact]
    public void TheTimelinesEndFinishesTheSectorThroughItsHelpers()
    {
        EventActivator activator = null;
        int activated = 0, finished = 0;
        TestScene.Run(() =>
        {
            Timeline timeline = TestScene.Add<Timeline>("Timeline");
            ManagerRefer refer = timeline.gameObject.AddComponent<ManagerRefer>();
            TimeEvent time = timeline.gameObject.AddComponent<TimeEvent>();
            time.TimePassed = 2;
            // When two seconds pass, TimeEvent calls ManagerRefer, which raises the Manager's
            // phase 1 sector-finished event counted below.
            TestScene.Listen(time.EventWhenTimePasses, refer.OnFinishedSector);
            activator = timeline.gameObject.AddComponent<EventActivator>();
            activator.ToReach = 2;
            TestScene.Listen(activator.OnActivation, () => activated++);
            TestScene.Listen(TestScene.Add<Manager>("Manager").OnGameOverPlayerFinishedSectorPhase1, () => finished++);
        });
        // OnActivation fires each time the count reaches ToReach of 2: at the second Add, and
        // again after the count goes to 3 and back down to 2.
        activator.Add();
        Assert.Equal(0, activated);
        activator.Add();
        Assert.Equal(1, activated);
        activator.Add();
        activator.Substract();
        Assert.Equal(2, activated);

        TestScene.Seconds(1.9f);
        Assert.Equal(0, finished);
        TestScene.Seconds(0.2f);
        Assert.Equal(1, finished);
    }
}
