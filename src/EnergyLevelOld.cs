/*
 * Shows the number of remaining shots by swapping the Image sprite to ShotSprites[LeftShots - 1].
 * LeftShots must therefore stay between 1 and the sprite count.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyLevelOld : MonoBehaviour
{
    public Sprite[] ShotSprites;
    Image img;

    public int LeftShots = 6;
	void Start () {
        img = GetComponent<Image>();
        ChangeTex();
	}

    public void OnShotAdded()
    {
        LeftShots++;
        ChangeTex();
    }
    public void OnShotRemoved()
    {
        LeftShots--;
        ChangeTex();
    }
    public void ChangeTex()
    {
        img.sprite = ShotSprites[LeftShots - 1];
    }
}
