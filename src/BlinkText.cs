/*
 * Fades a text between its starting color and black, one second each way, repeating.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlinkText : MonoBehaviour 
{
    public Text PressAnyKeyText;
    /// <summary>
    /// Captured in Start so the fade always returns to the color set in the editor.
    /// </summary>
    private Color TextColor;

    private void Start()
    {
        TextColor = PressAnyKeyText.color;
    }

    private void Update()
    {
        PressAnyKeyText.color = Color.Lerp(TextColor, Color.black, Mathf.PingPong(Time.time, 1f));
    }

}
