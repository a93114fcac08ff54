/*
 * Settings screen that stores graphics, shadow, camera effect, control and resolution choices in
 * GameSettings. It shows the current choice in each group by activating one object of that group's
 * indicator list. Awake loads the stored resolution scale and quality from PlayerPrefs, using the
 * inspector fields as fallbacks, and refreshes every label and indicator.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SettingsMenu : MonoBehaviour
{
    [System.Serializable]
    public class UIImageIndicatorPair{
        public List<GameObject> Objs;
    }

    /// <summary>
    /// Stored in GameSettings by Awake until the player has chosen a resolution scale and quality.
    /// </summary>
    public int resolutionScale = 2;
    public int gameQuality = 1;

    public Text CameraFx;
    public Text GraphicSettingsUI;
    public UIImageIndicatorPair PlayerControlImagesUI;
    public UIImageIndicatorPair ShadowEnabledImagesUI;
    public UIImageIndicatorPair ScreenResolutionSelectedImagesUI;

    void Awake(){
        GameSettings.ResolutionScale = PlayerPrefs.GetInt("ResolutionScale", resolutionScale);
        GameSettings.GameQuality = PlayerPrefs.GetInt("GameQuality", gameQuality);
        // The label shows the level QualitySettings currently holds, not the GameQuality value
        // just loaded.
        GraphicSettingsUI.text = QualitySettings.names[QualitySettings.GetQualityLevel()];
        SwitchUIControlMethod(GameSettings.ControlMethod, PlayerControlImagesUI);
        SwitchUIControlMethod(GameSettings.Shadows ? 1 : 0, ShadowEnabledImagesUI);
        // Resolution scales start at 1, so a scale of 2 lights the second indicator.
        SwitchUIControlMethod(GameSettings.ResolutionScale - 1, ScreenResolutionSelectedImagesUI);
        CameraFx.text = GameSettings.CameraFx ? "ENABLED" : "DISABLED";
    }

    public void SwitchCameraFX(){
        GameSettings.CameraFx = !GameSettings.CameraFx;
        CameraFx.text = GameSettings.CameraFx ? "ENABLED" : "DISABLED";
    }

    /// <summary>
    /// The stored quality is read back from QualitySettings after the step, so at the top level it
    /// stays unchanged.
    /// </summary>
    public void SelectHigherQuality(){
        QualitySettings.IncreaseLevel();
        GraphicSettingsUI.text = QualitySettings.names[QualitySettings.GetQualityLevel()];
        GameSettings.GameQuality = QualitySettings.GetQualityLevel();
    }
    public void SelectLowerQuality(){
        QualitySettings.DecreaseLevel();
        GraphicSettingsUI.text = QualitySettings.names[QualitySettings.GetQualityLevel()];
        GameSettings.GameQuality = QualitySettings.GetQualityLevel();
    }

    public void LoadLevel(int id){
        SceneManager.LoadScene(id);
    }

    //player control method - mouse or touch
    public void SetControlMethod(int id){
        GameSettings.ControlMethod = id;
        SwitchUIControlMethod(id, PlayerControlImagesUI);
    }
    //shadows are enabled or disabled
    public void SetShadows(bool state){
        GameSettings.Shadows = state;
        SwitchUIControlMethod(state?1:0, ShadowEnabledImagesUI);
    }

    /// <summary>
    /// Deactivates every object in the list, then activates the one at id, so id must be a valid
    /// index.
    /// </summary>
    void SwitchUIControlMethod(int id, UIImageIndicatorPair pair){
        pair.Objs.ForEach(t =>{
            t.gameObject.SetActive(false);
        });
        pair.Objs[id].gameObject.SetActive(true);
    }

    public void ChangeResolution(int resolutionScale)
    {
        Intro.UpdateResolution(resolutionScale);
        GameSettings.ResolutionScale = resolutionScale;
        SwitchUIControlMethod(resolutionScale - 1, ScreenResolutionSelectedImagesUI);
    }
}
