/*
 * Called from Program.Main before Scenes.Add, so its static sprite and prefab fields are filled
 * before any scene builder reads them. Create first sets which physics layers ignore each other.
 * It then builds each object in the current scene, configures its components and saves it through
 * Build.Prefab. The order matters because later prefabs copy references to earlier ones: Enemy
 * takes Explosion, EnemyShot and Pickup, and every timeline takes Enemy. The private builders
 * return unsaved objects and leave saving to Create, except Timeline, which saves its own prefab
 * and then wires the sector-end event.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's prefabs and sprites, saved as assets before any scene loads, and the layer setup.
/// </summary>
public static class Assets
{
    /// <summary>
    /// These layer numbers are shared with Scenes and Player, which put the ship on ShieldLayer and
    /// build masks such as 1 &lt;&lt; EnemyLayer (512).
    /// </summary>
    public const int ShieldLayer = 8;
    public const int EnemyLayer = 9;
    public const int PlayerShotLayer = 10;
    public const int EnemyShotLayer = 11;
    public const int PickupLayer = 13;

    public static Sprite Empty, Iron, Copper, Silver, Gold;
    public static GameObject PlayerShot, EnemyShot, Explosion, ShipExplosion, Enemy, Pickup, Beam, LockOn, Medal, BoxEmpty, BoxFilled, LevelManager;

    public static void Create()
    {
        // Each call turns off contacts between two layers, and pairs left out still collide.
        // Player shots still reach EnemyLayer and enemy shots still reach the ship on ShieldLayer.
        // Neither kind of shot hits its own kind, the other kind or pickups.
        Physics.IgnoreLayerCollision(PlayerShotLayer, ShieldLayer);
        Physics.IgnoreLayerCollision(PlayerShotLayer, PlayerShotLayer);
        Physics.IgnoreLayerCollision(PlayerShotLayer, EnemyShotLayer);
        Physics.IgnoreLayerCollision(PlayerShotLayer, PickupLayer);
        Physics.IgnoreLayerCollision(EnemyShotLayer, EnemyLayer);
        Physics.IgnoreLayerCollision(EnemyShotLayer, EnemyShotLayer);
        Physics.IgnoreLayerCollision(EnemyShotLayer, PickupLayer);

        // Each sprite carries only a name, which is what Program.Show prints for an image.
        Empty = Build.Sprite("StarEmpty");
        Iron = Build.Sprite("Iron");
        Copper = Build.Sprite("Copper");
        Silver = Build.Sprite("Silver");
        Gold = Build.Sprite("Gold");

        // Explosion is saved first because EnemyShip and the beam copy this field's current value.
        Explosion = Build.Prefab(PooledEffect("Explosion", "Explosions"));
        ShipExplosion = Build.Object("ShipExplosion");
        ShipExplosion.AddComponent<ParticleSystem>().duration = 2;
        ShipExplosion.AddComponent<AutoDestroyParticles>();
        Build.Prefab(ShipExplosion);
        PlayerShot = Build.Prefab(Shot("PlayerShot", PlayerShotLayer));
        EnemyShot = Build.Prefab(Shot("EnemyShot", EnemyShotLayer));
        Pickup = Build.Prefab(PickupPod());
        Enemy = Build.Prefab(EnemyShip());

        BeamFollow beam = Build.Add<BeamFollow>("Beam");
        beam.Speed = 1;
        beam.SpawnOnHit = Explosion;
        Beam = Build.Prefab(beam.gameObject);
        LockOn = Build.Prefab(Build.Picture("LockOn", null, Build.Sprite("LockOn")).gameObject);
        BoxEmpty = Build.Prefab(Build.Picture("EnergyBoxEmpty", null, Build.Sprite("BoxEmpty")).gameObject);
        BoxFilled = Build.Prefab(Build.Picture("EnergyBoxFilled", null, Build.Sprite("BoxFilled")).gameObject);

        // The medal template stores its text, image and the four medal sprites before saving, so
        // every copy carries them.
        MedalUI medal = Build.UI("MedalUI", null).AddComponent<MedalUI>();
        medal.MedalText = Build.Label("MedalText", medal.transform);
        medal.MedalImage = Build.Picture("MedalImage", medal.transform);
        medal.Iron = Iron;
        medal.Copper = Copper;
        medal.Silver = Silver;
        medal.Gold = Gold;
        Medal = Build.Prefab(medal.gameObject);

        // PointsTillUnlocked rises 0, 2, 4 across sectors and levels. Scenes.Add registers one
        // scene per entry in Levels on the saved LevelManager, so adding a GameLevel here adds a
        // scene.
        LevelsManager levels = Build.Add<LevelsManager>("LevelManager");
        levels.Levels = new[]
        {
            new GameLevel { SceneName = "Level1", SceneImage = Build.Sprite("Nebula"), PointsTillUnlocked = 0, LevelSectors = new[]
            {
                new Sector { SectorName = "Sector 1", TimelinePrefab = Timeline("TimelineLevel1Sector1", 3, 20), PointsTillUnlocked = 0 },
                new Sector { SectorName = "Sector 2", TimelinePrefab = Timeline("TimelineLevel1Sector2", 4, 24), PointsTillUnlocked = 2 },
            } },
            new GameLevel { SceneName = "Level2", SceneImage = Build.Sprite("Asteroids"), PointsTillUnlocked = 4, LevelSectors = new[]
            {
                new Sector { SectorName = "Sector 1", TimelinePrefab = Timeline("TimelineLevel2Sector1", 5, 24), PointsTillUnlocked = 4 },
            } },
        };
        LevelManager = Build.Prefab(levels.gameObject);
    }

    /// <summary>
    /// PoolDestroyAfter points back at the object itself and uses the pool named here, matching the
    /// Explosions SpawnPool that Scenes.Level creates.
    /// </summary>
    static GameObject PooledEffect(string name, string pool)
    {
        GameObject go = Build.Object(name);
        go.AddComponent<ParticleSystem>();
        PoolDestroyAfter after = go.AddComponent<PoolDestroyAfter>();
        after.PoolMainObject = go.transform;
        after.PoolName = pool;
        after.Seconds = 1;
        return go;
    }

    /// <summary>
    /// Shots are small triggers on the given layer, so the ignore table in Create decides what they
    /// hit. Projectile and PoolDestroyAfter both name the Projectiles pool, with a 3 second timer.
    /// </summary>
    static GameObject Shot(string name, int layer)
    {
        GameObject go = Build.Object(name);
        go.layer = layer;
        go.AddComponent<Rigidbody>();
        Build.Sphere(go, 0.3f, true);
        Projectile p = go.AddComponent<Projectile>();
        p.PoolName = "Projectiles";
        PoolDestroyAfter after = go.AddComponent<PoolDestroyAfter>();
        after.PoolMainObject = go.transform;
        after.PoolName = "Projectiles";
        after.Seconds = 3;
        return go;
    }

    /// <summary>
    /// This is the pod enemies drop: a trigger on PickupLayer, tagged PickupWeapon2, removed by
    /// DestroyAfter after 10 seconds.
    /// </summary>
    static GameObject PickupPod()
    {
        GameObject go = Build.Object("PickupSpread");
        go.tag = "PickupWeapon2";
        go.layer = PickupLayer;
        Build.Sphere(go, 1, true);
        go.AddComponent<DestroyAfter>().DestroyAfterSeconds = 10;
        return go;
    }

    /// <summary>
    /// Explosion, EnemyShot and Pickup must already be set, since their values are copied into the
    /// components. Start positions are relative to the parent; under the EnemyAnchor at z 12 they
    /// would span x -6..6 and z 12..16.
    /// </summary>
    static GameObject EnemyShip()
    {
        GameObject go = Build.Object("Enemy");
        go.layer = EnemyLayer;
        Build.Sphere(go, 1, false);
        DamagableStructure d = go.AddComponent<DamagableStructure>();
        d.MainObject = go.transform;
        d.isDamagable = true;
        d.Health = 30;
        d.PointsOnKill = 100;
        d.ExplosionEffect = Explosion;
        d.DropPodSpawn = Pickup;

        Cannon cannon = go.AddComponent<Cannon>();
        cannon.Projectile = EnemyShot;
        cannon.SpawnPoint = Build.Object("Muzzle", go.transform, 0, 0, -1.5f).transform;
        cannon.SpawnRotation = Cannon.Rotations.RotateTowardsPlayer;
        cannon.Reload = 3;
        cannon.Damage = 5;
        cannon.ShotSpeed = 8;

        SimpleMove move = go.AddComponent<SimpleMove>();
        move.InitializeOnSpawn = true;
        move.MinSpeed = 1;
        move.MaxSpeed = 2;
        move.PositionValuesRelativeToParent = true;
        move.MinStartPosition = new Vector3(-6, 0, 0);
        move.MaxStartPosition = new Vector3(6, 0, 4);
        return go;
    }

    /// <summary>
    /// A wave of enemies under the anchor, two more at a higher difficulty, and the end of the
    /// sector at endAt seconds.
    /// </summary>
    static GameObject Timeline(string name, int enemies, float endAt)
    {
        // The wave holds enemies copies of the Enemy prefab. For example, Timeline(name, 3, 20)
        // spawns 3 enemies one second apart from second 1, then 2 more at Level 1 from second 5,
        // then an empty End event at second 20.
        Timeline timeline = Build.Add<Timeline>(name);
        ManagerRefer refer = timeline.gameObject.AddComponent<ManagerRefer>();
        var wave = new List<GameObject>();
        for (int i = 0; i < enemies; i++)
            wave.Add(Enemy);
        timeline.Events = new List<Timeline.TimelineEvent>
        {
            new Timeline.TimelineEvent { Name = "Wave", StartAt = 1, ObjectsParentTag = "EnemyAnchor", ObjectsToSpawn = wave.ToArray(), ObjectsSpawnDelay = 1, Execute = true, Level = 0 },
            new Timeline.TimelineEvent { Name = "Hard wave", StartAt = 5, ObjectsParentTag = "EnemyAnchor", ObjectsToSpawn = new[] { Enemy, Enemy }, ObjectsSpawnDelay = 1, Execute = true, Level = 1 },
            new Timeline.TimelineEvent { Name = "End", StartAt = endAt, ObjectsToSpawn = new GameObject[0], Execute = true, Level = 0 },
        };
        Build.Prefab(timeline.gameObject);
        // Events[2] is the End event only by list position, so reordering the events would attach
        // OnFinishedSector to a different one.
        Build.On(timeline.Events[2].OnStarted, refer.OnFinishedSector);
        return timeline.gameObject;
    }
}
