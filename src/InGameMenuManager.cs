using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Script which takes care of making slower in the level so it is easier for players to play the game
/// </summary>
public class InGameMenuManager : MonoBehaviour
{
    public UnityEvent OnCrawlSpeed;
    public UnityEvent OnNormalSpeed;

    public UnityEvent OnResumed;
    public UnityEvent OnPaused;

    public float SlowDownPeriod = .5f;//how much time in seconds it takes to slow down the game
    public float SlowDownTime = .01f;//what is the limit on how much the game can be slowed down

    public bool IsPaused;
    public bool IsCrawl;//are we crawling or time is normal

    public Coroutine RunningRoutine;

    /// <summary>
    /// Slowdown starts only after the first touch, so the level does not crawl before the player
    /// has touched.
    /// </summary>
    public bool WasOnScreen=false;

    /// <summary>
    /// Restores normal time, because stopping the coroutines would otherwise leave the game slowed.
    /// </summary>
    public void DisableScript(){
        enabled = false;
        StopAllCoroutines();
        Time.timeScale = 1;
    }

    public void EnableScript(){
        enabled = true;
    }

    //Any phones which do not have a screen which is touchable, will still have slower gameplay, bcs it will for sure detect that there is at least one touch on the screen,
    //but on testing in editor, if there are no touches on the screen, that means the mouse is not pressed and the time will start slowing down
    void Update()
    {
        if (!IsPaused)
        {
            if (!Application.isEditor)
            {
                if (Input.touches.Length == 0)
                {
                    if(WasOnScreen)
                        StartCrawl();
                }
                else
                {
                    ResumeCrawl();
                    WasOnScreen = true;
                }
            }
            else if (Input.GetMouseButton(0))
            {
                ResumeCrawl();
                WasOnScreen = true;
            }
            else if (WasOnScreen)
            {
                StartCrawl();
            }
        }
    }

    public void StartCrawl(){
        //da ne moremo startat crawla kr ga ze imamo startanga
        if (IsCrawl)
            return;

        if (RunningRoutine != null)
            StopCoroutine(RunningRoutine);
        // One coroutine at a time; the previous slow or resume routine is stopped first.
        RunningRoutine = StartCoroutine(PauseRoutine());
    }

    IEnumerator PauseRoutine(){
        IsCrawl = true;

        while (Time.timeScale > SlowDownTime)
        {
            // Drops from 1 to the limit in about SlowDownPeriod seconds. Because the time scale is
            // falling, deltaTime shrinks and the slowdown takes longer in real time.
            Time.timeScale = Mathf.Clamp01(Time.timeScale - Time.deltaTime / SlowDownPeriod);
            yield return null;
        }
        

        // The loop can overshoot below the limit, so it is set exactly.
        Time.timeScale = SlowDownTime;

        if (OnCrawlSpeed != null) OnCrawlSpeed.Invoke();
    }

    IEnumerator ResumeRoutine(){
        IsCrawl = false;

        while (Time.timeScale<1)
        {
            // Climbs back toward 1; the step depends on the time-scaled deltaTime.
            Time.timeScale += Time.deltaTime / SlowDownPeriod;
            yield return null;
        }

        Time.timeScale = 1;

        if (OnNormalSpeed != null) OnNormalSpeed.Invoke();
    }

    public void ResumeCrawl(){
        //da ne moremo resumat crawla kr ga pac nimamo ce ne crawlamo
        if (!IsCrawl)
            return;

        if (RunningRoutine != null)
            StopCoroutine(RunningRoutine);
        RunningRoutine = StartCoroutine(ResumeRoutine());
    }

    public void Pause(){
        if (RunningRoutine != null)
            StopCoroutine(RunningRoutine);
        IsPaused = true;
        // A zero time scale freezes physics and crawl until Resume.
        Time.timeScale = 0;
        if (OnPaused != null) OnPaused.Invoke();
    }

    public void Resume(){
        if (RunningRoutine != null)
            StopCoroutine(RunningRoutine);
        Time.timeScale = 1;
        IsCrawl = false; IsPaused = false;

        if (OnResumed != null) OnResumed.Invoke();
    }
}
