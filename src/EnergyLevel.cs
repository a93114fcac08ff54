/*
 * A singleton that redraws the shot-energy bar. Shot-count updates are cut down to ints and passed
 * to the required UpgradesLevelUI as maximum and current.
 */
using UnityEngine;

[RequireComponent(typeof(UpgradesLevelUI))]
public class EnergyLevel : MonoBehaviour {

    public static EnergyLevel Instance;
    UpgradesLevelUI lvlUI;

    void Awake()
    {
        Instance = this;
        lvlUI = GetComponent<UpgradesLevelUI>();
    }

    public void OnShotsAmountUpdated(float curNum, float maxNum)
    {
        lvlUI.Init((int)maxNum, (int)curNum);
    }

    public void ChangeTex()
    {
        
    }
}
