/*
 * Ad variant whose reward adds the Manager's CashEarned to the active profile instead of a
 * multiple of Points.
 */
using UnityEngine;

public class RewardedADGame : RewardedAD {

    public override void OnFinished()
    {
        GameSettings.GetCurrentActiveProfile().Cash += Manager.Instance.CashEarned;
    }
}
