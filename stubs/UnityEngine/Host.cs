// Stand-in for Unity's player services (UnityEngine): Time, Input (with the host's SetTouch,
// ReleaseTouch, PressAnyKey and SetAxis), Screen, QualitySettings, Application, Debug, Resources
// and PlayerPrefs, kept in memory and written by Save to a file that the first use reads back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Static in-memory state for frame time, one touch, a key flag, axes, screen size, quality
    /// level and player preferences; Reset and EndFrame are internal hooks for the host, and
    /// PlayerPrefs reads its JSON file on first access.
    /// </summary>
    public static class Time
    {
        internal static float frameTime;
        internal static float frameDelta;
        internal static float fixedTime;
        internal static bool inFixedStep;
        static float scale = 1f;

        public static float timeScale
        {
            get { return scale; }
            set { scale = Math.Max(0f, value); }
        }

        public static float time { get { return inFixedStep ? fixedTime : frameTime; } }

        /// <summary>
        /// Inside FixedUpdate it is the fixed step.
        /// </summary>
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }

        /// <summary>
        /// Always 0.02 and read-only here, whereas Unity lets a script set fixedDeltaTime.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }

        internal static void Reset()
        {
            frameTime = frameDelta = fixedTime = 0f;
            inFixedStep = false;
            scale = 1f;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static bool touching;
        static Touch touch;
        static bool keyDown;
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// The host's finger goes down (Began) or moves (Moved, or Stationary at the same point).
        /// </summary>
        public static void SetTouch(Vector2 position)
        {
            if (!touching || touch.phase == TouchPhase.Ended)
                touch.phase = TouchPhase.Began;
            else
                touch.phase = position == touch.position ? TouchPhase.Stationary : TouchPhase.Moved;
            touching = true;
            touch.position = position;
        }

        /// <summary>
        /// The finger lifts: the touch is Ended for the next frame, then gone.
        /// </summary>
        public static void ReleaseTouch()
        {
            if (touching)
                touch.phase = TouchPhase.Ended;
        }

        /// <summary>
        /// anyKeyDown is true for the next frame.
        /// </summary>
        public static void PressAnyKey()
        {
            keyDown = true;
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        /// <summary>
        /// At most one touch exists here, while Unity reports every finger on a multi-touch screen.
        /// </summary>
        public static Touch[] touches { get { return touching ? new[] { touch } : new Touch[0]; } }
        public static int touchCount { get { return touching ? 1 : 0; } }
        public static bool anyKeyDown { get { return keyDown; } }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float v) ? v : 0f;
        }

        /// <summary>
        /// The touch counts as the left button, as Unity's mouse simulation gives it.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            return button == 0 && touching;
        }

        internal static void EndFrame()
        {
            keyDown = false;
            if (touch.phase == TouchPhase.Ended)
                touching = false;
            else if (touching)
                touch.phase = TouchPhase.Stationary;
        }

        internal static void Reset()
        {
            touching = keyDown = false;
            touch = new Touch();
            axes.Clear();
        }
    }

    public struct Resolution
    {
        public int width;
        public int height;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;

        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }

        /// <summary>
        /// The fullscreen argument is ignored, unlike Unity, which switches the window mode.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }

        internal static void Reset()
        {
            width = 1920;
            height = 1080;
        }
    }

    public static class QualitySettings
    {
        static int level = 3;

        public static string[] names { get { return new[] { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" }; } }

        public static int GetQualityLevel()
        {
            return level;
        }

        public static void SetQualityLevel(int index)
        {
            level = Mathf.Clamp(index, 0, names.Length - 1);
        }

        public static void IncreaseLevel()
        {
            SetQualityLevel(level + 1);
        }

        public static void DecreaseLevel()
        {
            SetQualityLevel(level - 1);
        }

        internal static void Reset()
        {
            level = 3;
        }
    }

    public static class Application
    {
        /// <summary>
        /// Always false, while Unity returns true when the player runs inside its editor.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// The process's working directory, whereas Unity gives a per-platform user data folder.
        /// </summary>
        public static string persistentDataPath { get { return Directory.GetCurrentDirectory(); } }

        public static void LoadLevel(int index)
        {
            SceneManagement.SceneManager.LoadScene(index);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message == null ? "Null" : message.ToString());
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + (message == null ? "Null" : message.ToString()));
        }
    }

    public static class Resources
    {
        /// <summary>
        /// The prefab saved as Assets/Resources/{path}.prefab, or null.
        /// </summary>
        public static Object Load(string path)
        {
            // Only a prefab saved under Assets/Resources is found; Unity loads any asset type from
            // any Resources folder.
            return Engine.assets.TryGetValue("Assets/Resources/" + path + ".prefab", out GameObject go) ? go : null;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                        foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath)))
                            values[pair.Key] = Read(pair.Value[0], pair.Value[1]);
                }
                return values;
            }
        }

        static object Read(string type, string text)
        {
            if (type == "int")
                return int.Parse(text, CultureInfo.InvariantCulture);
            if (type == "float")
                return float.Parse(text, CultureInfo.InvariantCulture);
            return text;
        }

        static T Get<T>(string key, T defaultValue)
        {
            return Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }

        /// <summary>
        /// Each value is written with its type, so that an int and a float read back as they were.
        /// </summary>
        public static void Save()
        {
            // Nothing reaches disk without a call to Save, whereas Unity also writes PlayerPrefs
            // when the application quits.
            var file = new Dictionary<string, string[]>();
            foreach (var pair in Values)
            {
                string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
                file[pair.Key] = new[] { type, Convert.ToString(pair.Value, CultureInfo.InvariantCulture) };
            }
            File.WriteAllText(FilePath, JsonSerializer.Serialize(file));
        }

        internal static void Unload()
        {
            values = null;
        }
    }
}
