/*
 * Title screen that applies the saved resolution scale and quality, blinks the prompt text, and
 * loads build index 1 on any key once ADManager reports Init.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Intro : MonoBehaviour
{
    public Text PressAnyKeyText;

    #region Resolution And Quality

    /// <summary>
    /// Native resolution captured on the first call only, so repeated scaling divides the original
    /// size rather than an already reduced one.
    /// </summary>
    public static Resolution OriginalResolution;
    static bool LoadedResolution = false;

    #endregion

    Color TextColor;

    private void Start()
    {
        UpdateResolution(GameSettings.ResolutionScale);
        QualitySettings.SetQualityLevel(GameSettings.GameQuality);

        TextColor = PressAnyKeyText.color;
    }

    private void Update()
    {
        PressAnyKeyText.color = Color.Lerp(TextColor, Color.black, Mathf.PingPong(Time.time, 1f));
        
        if (Input.anyKeyDown&&ADManager.Instance.Init)
        {
            SceneManager.LoadScene(1);
        }

    }

    public static void UpdateResolution(int scale)
    {
        if (!LoadedResolution)
        {
            OriginalResolution = Screen.currentResolution;
            LoadedResolution = true;
        }
        // E.g. 1920x1080 with scale 2 sets 960x540 fullscreen; integer division drops any
        // remainder.
        Screen.SetResolution(OriginalResolution.width / scale, OriginalResolution.height / scale, true);
    }
}
