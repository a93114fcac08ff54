/*
 * Sets the medal text and picks the sprite from GameSettings.DifficultyState: 0 Iron, 1 Copper, 2
 * Silver, 3 Gold; any other value keeps the current sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class MedalUI : MonoBehaviour
{
    public Text MedalText;

    public Sprite Iron;
    public Sprite Copper;
    public Sprite Silver;
    public Sprite Gold;
    public Image MedalImage;
    
    public void Show(string text,int id)
    {
        int diff = GameSettings.DifficultyState;
        if (diff == 0)
            MedalImage.sprite = Iron;
        else if (diff == 1)
            MedalImage.sprite = Copper;
        else if (diff == 2)
            MedalImage.sprite = Silver;
        else if (diff == 3)
            MedalImage.sprite = Gold;
        
        MedalText.text = text;
    }
}
