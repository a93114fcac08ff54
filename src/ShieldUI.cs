/*
 * Sets the fill fraction of this object's Image; calls made before Start has fetched the Image are
 * ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShieldUI : MonoBehaviour {
    Image img;
    void Start()
    {
        img = GetComponent<Image>();
    }

    public void SetFillAmount(float amount)
    {
        if (img == null)
            return;

        img.fillAmount = amount;
    }
}
