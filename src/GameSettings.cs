/*
 * Static settings wrapper over Unity PlayerPrefs. It exposes graphics, audio, control, difficulty
 * and profile choices as properties that persist across sessions, with bools stored as 1/0 ints
 * through PrefsSetBool and PrefsGetBool. TimelineToBePlayed and CurrentSector live only in static
 * memory. GetCurrentActiveProfile builds a Profile from the saved SelectedProfile index.
 */
using UnityEngine;

public static class GameSettings {


    public static bool Shadows
    {
        get
        {
            return PrefsGetBool("Shadows");
        }
        set
        {
            PrefsSetBool(value, "Shadows");
        }
    }

    public static bool CameraFx
    {
        get
        {
            return PrefsGetBool("CameraFx");
        }
        set
        {
            PrefsSetBool(value, "CameraFx");
        }
    }

    public static int ResolutionScale
    {
        get
        {
            // Defaults to 1 when no value has been saved.
            return PlayerPrefs.GetInt("ResolutionScale", 1);
        }
        set
        {
            PlayerPrefs.SetInt("ResolutionScale", value);
        }
    }


    public static bool Lights
    {
        get
        {
            return PrefsGetBool("Lights");
        }
        set
        {
            PrefsSetBool(value, "Lights");
        }
    }

    public static float SFXAudio
    {
        get
        {
            // Unset volumes read as 0, the default of PlayerPrefs.GetFloat.
            return PlayerPrefs.GetFloat("SFXAudio");
        }
        set
        {
            PlayerPrefs.SetFloat("SFXAudio", value);
        }
    }

    public static float MusicAudio
    {
        get
        {
            return PlayerPrefs.GetFloat("MusicAudio");
        }
        set
        {
            PlayerPrefs.SetFloat("MusicAudio", value);
        }
    }


    public static int GameQuality
    {
        get
        {
            // Unset int keys read as 0.
            return PlayerPrefs.GetInt("GameQuality");
        }
        set
        {
            PlayerPrefs.SetInt("GameQuality", value);
        }
    }

    public static int ControlMethod
    {
        get
        {
            return PlayerPrefs.GetInt("ControlMethod");
        }
        set
        {
            PlayerPrefs.SetInt("ControlMethod", value);
        }
    }

    public static int DifficultyState
    {
        get
        {
            return PlayerPrefs.GetInt("DifficultyState");
        }
        set
        {
            PlayerPrefs.SetInt("DifficultyState", value);
        }
    }

   public static int SelectedProfile
    {
        get
        {
            return PlayerPrefs.GetInt("SelectedProfile");
        }
        set
        {
            PlayerPrefs.SetInt("SelectedProfile", value);
        }
    }

    /// <summary>
    /// Held in a static auto-property, not PlayerPrefs, so it lasts across scene loads but not an
    /// application restart.
    /// </summary>
    public static GameObject TimelineToBePlayed { get; set; }

    private static int currentSector = 0;
    public static int CurrentSector
    {
        get
        {
            return currentSector;
        }
        set
        {
            currentSector = value;
        }
    }

    public static Profile GetCurrentActiveProfile()
    {
        // Constructs a new Profile from the SelectedProfile index on every call.
        return new Profile(SelectedProfile);
    }


    public static void PrefsSetBool(bool bol, string key)
    {
        // true is stored as 1 and false as 0.
        int binary = (bol) ? 1 : 0;
        PlayerPrefs.SetInt(key, binary);
    }

    public static bool PrefsGetBool(string key)
    {
        // Missing keys default to 1, so Shadows, CameraFx and Lights read as true until first
        // saved. Any stored value other than 1 reads as false.
        return (PlayerPrefs.GetInt(key, 1) == 1) ? true : false;
    }
}
