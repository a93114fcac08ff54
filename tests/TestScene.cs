using System;
using UnityEditor;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Test helpers: a clean engine and game state, a scene run for some frames, and objects built
/// the way the inspector would set them.
/// </summary>
public static class TestScene
{
    public static void Reset()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Manager.Instance = null;
        EnergyLevel.Instance = null;
        ADManager.Instance = null;
        GameSettings.TimelineToBePlayed = null;
        GameSettings.CurrentSector = 0;
        DifficultyFactor.UpdateDifficulty(new DifficultyLevel { DiffFactor = 1, DamageFactor = 1, EnemyHealthFactor = 1, ScoreFactor = 1, CashFactor = 1 });
        UnityEngine.Random.InitState(1);
    }

    /// <summary>
    /// Resets, adds one scene built by build, starts it and runs one frame.
    /// </summary>
    public static void Run(Action build)
    {
        Reset();
        Engine.AddScene("level1", build);
        Engine.Start();
        Engine.Frame();
    }

    /// <summary>
    /// Resets, runs before (saved progress, say), and starts the example's game at its intro.
    /// </summary>
    public static void Game(Action before = null)
    {
        Reset();
        if (before != null)
            before();
        Assets.Create();
        Scenes.Add();
        Engine.Start();
        Engine.Frame();
    }

    /// <summary>
    /// Loads a scene of the example's game by name and runs a frame in it.
    /// </summary>
    public static void Load(string scene)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        Engine.Frame();
        Engine.Frame();
    }

    public static T Find<T>(string name) where T : Component
    {
        foreach (T c in UnityEngine.Object.FindObjectsOfType<T>())
            if (c.name == name)
                return c;
        return null;
    }

    public static void Click(string name)
    {
        Find<UnityEngine.UI.Button>(name).onClick.Invoke();
    }

    public static string Text(string name)
    {
        return Find<UnityEngine.UI.Text>(name).text;
    }

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
            Engine.Frame();
    }

    public static void Seconds(float s)
    {
        Frames((int)Math.Ceiling(s * 60));
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.parent = parent;
        return go.AddComponent<T>();
    }

    public static GameObject Prefab(GameObject go, string name)
    {
        return PrefabUtility.SaveAsPrefabAsset(go, "Assets/Resources/" + name + ".prefab");
    }

    public static void Listen(UnityEvent e, UnityAction call)
    {
        UnityEventTools.AddPersistentListener(e, call);
    }

    /// <summary>
    /// An enemy prefab: a damagable root of the given health and points on layer 9.
    /// </summary>
    public static DamagableStructure Enemy(float health, int points)
    {
        DamagableStructure d = Add<DamagableStructure>("Enemy");
        d.MainObject = d.transform;
        d.isDamagable = true;
        d.Health = health;
        d.PointsOnKill = points;
        d.gameObject.layer = 9;
        d.gameObject.AddComponent<SphereCollider>().radius = 1;
        return d;
    }

    /// <summary>
    /// A copy, made while the game runs, of an enemy prefab of the given health at pos.
    /// </summary>
    public static DamagableStructure Target(float health, Vector3 pos)
    {
        DamagableStructure enemy = Enemy(health, 0);
        Prefab(enemy.gameObject, "Target");
        return UnityEngine.Object.Instantiate(enemy, pos, Quaternion.identity);
    }

    /// <summary>
    /// Holds the finger on the screen point over a world position.
    /// </summary>
    public static void TouchAt(Vector3 world)
    {
        Input.SetTouch(Camera.main.WorldToScreenPoint(world));
    }
}
