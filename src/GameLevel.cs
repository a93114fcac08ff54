/*
 * Serializable data for a level's scene, image and unlock threshold, and its sectors, each with a
 * timeline prefab and threshold.
 */
using UnityEngine;

[System.Serializable]
public class Sector
{
    public string SectorName;
    public GameObject TimelinePrefab;
    public int PointsTillUnlocked;
}

[System.Serializable]
public class GameLevel
{
    public string SceneName;
    public Sprite SceneImage;
    public int PointsTillUnlocked;
    public Sector[] LevelSectors;
    /// <summary>
    /// Lower-cases SceneName, e.g. Level01 gives level01.
    /// </summary>
    public string GetSceneName
    {
        get
        {
            return SceneName.ToLower();
        }

    }
}
