/*
 * Each frame shows RewardedAD.NextAdCounter as minutes:seconds, or clears the text once it is
 * below one second. For example, 125 seconds shows 2:5.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeUITillNextAd : MonoBehaviour {

    public RewardedAD RewardedADReference;

    public Text TimeUI;

    void Update () {
        int min = (int)RewardedADReference.NextAdCounter/60;
        int sec = (int)RewardedADReference.NextAdCounter%60;

        if(min <= 0 && sec <= 0) {
            TimeUI.text = string.Empty;
        }
        else { 
            TimeUI.text = min + ":" +sec;
        }
    }
}
