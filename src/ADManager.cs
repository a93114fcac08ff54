using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Starts the ad service once and stays across scene loads; other scripts reach it by Instance.
/// </summary>
public class ADManager : MonoBehaviour
{
    public static ADManager Instance;

    public string GameID;
    public string PlacementID = "video";
    public bool TestMode = true;

    /// <summary>
    /// True once the ad service is initialized.
    /// </summary>
    public bool Init
    {
        get { return Advertisement.isInitialized; }
    }

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        Advertisement.Initialize(GameID, TestMode);
    }

    public void OnCompleted()
    {
        if (Advertisement.IsReady(PlacementID))
            Advertisement.Show(PlacementID);
    }
}
