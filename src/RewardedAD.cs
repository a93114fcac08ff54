/*
 * Shows a Unity Ads rewarded placement when it is ready and off cooldown, and rewards the active
 * profile only when the ad finishes. The cooldown end is saved in PlayerPrefs per AdName as a
 * round-trip "O" string and loaded into CurrentTime in Start. NextAdCounter reports the seconds
 * left on that cooldown. Every branch of ShowRewardedAd ends by raising OnAdFinished, directly or
 * from the result callback.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;
using System.Globalization;

public class RewardedAD : MonoBehaviour
{
    public UnityEngine.Events.UnityEvent OnAdFinished;

    public string PlacementID;
    public string AdName = "MenuAD";
    /// <summary>
    /// Used in OnFinished: 25 points times 10 adds 250 cash.
    /// </summary>
    public float PointsMultipledBy = 10;

    public int MinTimeInSecondsBetweenAds = 500;
    private const string FMT = "O";

    public DateTime CurrentTime { get; private set; }
    public float NextAdCounter
    {
        get
        {
            if (CurrentTime > DateTime.Now)
            {
                return (float)CurrentTime.Subtract(DateTime.Now).TotalSeconds;
            }
            else
            {
                // -1 means the cooldown is over; ShowRewardedAd treats any value of 0 or less as
                // ready.
                return -1;
            }
        }
    }


    void Start()
    {
        // With no saved timer, defaults to 86400 minutes (60 days) ago, so the first ad is
        // allowed. RoundtripKind keeps the DateTimeKind that the "O" format wrote.
        CurrentTime = DateTime.ParseExact(PlayerPrefs.GetString("AdTimer " + AdName, DateTime.Now.Subtract(TimeSpan.FromMinutes(24*60*60)).ToString(FMT)),FMT, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
    }

    public void ShowRewardedAd()
    {

        if (Advertisement.IsReady(PlacementID))
        {
            if (NextAdCounter <= 0)
            {
                var options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show(PlacementID, options);
            }
            else if (OnAdFinished != null)
            {
                OnAdFinished.Invoke();
            }
        }
        else
        {
            if (OnAdFinished != null)
                OnAdFinished.Invoke();
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                OnFinished();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }

        // The cooldown restarts after any result, including skipped and failed ads.
        DateTime dateTime = DateTime.Now.Add(TimeSpan.FromSeconds(MinTimeInSecondsBetweenAds));

        // Stored under the key Start reads, so the cooldown outlasts the scene.
        PlayerPrefs.SetString("AdTimer " + AdName, dateTime.ToString(FMT));

        CurrentTime = dateTime;

        if (OnAdFinished != null)
            OnAdFinished.Invoke();
    }

    public void Appear(float chance)
    {
        // Random.value is between 0 and 1, so chance is a percentage: 30 activates the object on
        // about 30% of calls. The method never deactivates it.
        if (UnityEngine.Random.value * 100f < chance)
        {
            this.gameObject.SetActive(true);
        }
    }

    public virtual void OnFinished()
    {
        // The int cast truncates the product, so 12.5 cash becomes 12.
        GameSettings.GetCurrentActiveProfile().Cash += (int)(GameSettings.GetCurrentActiveProfile().Points * PointsMultipledBy);
    }

}
