/*
 * Shows the shield level as a sprite, ShotSprites[Segments - 1], so Segments must stay between 1
 * and the sprite count. SetSegment stores the new count and redraws.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShieldUIOld : MonoBehaviour {
    Image img;
    public int Segments = 9;
    public Sprite[] ShotSprites;
    void Start()
    {
        img = GetComponent<Image>();
        ChangeTex();
    }
    public void SetSegment(int num)
    {
        Segments = num;
        ChangeTex();
    }
    public void ChangeTex()
    {
        img.sprite = ShotSprites[Segments-1];
    }
}
