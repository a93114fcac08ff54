/*
 * Tracks one level's progress: it counts enemy kills against the number of structures the level's
 * Timeline reports, awards one-time profile points for four achievements, and turns the running
 * Score into saved high scores and cash. Achievement flags are stored in PlayerPrefs under keys
 * built by CreateKey from the scene, sector, difficulty and profile, so each point is granted once
 * per such combination. Awake sets maxEnemyAmount, so it must run before kills are counted. Game
 * over and the two sector-finish methods each pay cash and save the score, and the GameOver flag
 * stops a second payout.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;


public class Manager : MonoBehaviour
{
    public UnityEvent OnGameOverPlayerDied;
    public UnityEvent OnGameOverPlayerFinishedSectorPhase1;
    public UnityEvent OnGameOverPlayerFinishedSectorPhase2;

    /// <summary>
    /// A test scene is one where no timeline was queued through GameSettings; kill points, saved
    /// scores and cash are then skipped.
    /// </summary>
    public bool IsTestScene { get { return !GameSettings.TimelineToBePlayed; } }
    public float ScoreModifier = 1;
    public float CashModifier = 1;
    public static Manager Instance;

    public Score GameScore; //if test scene, no score is registered
    
    public bool GotPointForKillingHalfEnemies { get; private set; }
    public bool GotPointForKillingAllEnemies { get; private set; }
    public bool GotPointForCompleteingLevel { get; private set; }
    public bool GotPointForSurvivingWithNoDamageTaken { get; private set; }

    bool GameOver { get; set; }
    public GameObject Player { get; private set; }
    public IDamagable PlayerShield { get; private set; }
    public int maxEnemyAmount { get; private set; } 

    public bool TookDamage { get; set; }

    int enemiesKilled;
    int GatheredPoints;

    /// <summary>
    /// These hold 0 or 1 for the current run and are set even when the stored point was granted on
    /// an earlier run, so they still multiply this run's score and cash.
    /// </summary>
    int halfEnemies;
    int fullEnemies;
    int completeSector;
    int noDamage;
    int sectorGatheredPoints;
    public int EnemiesKilled{
        get{ return enemiesKilled; }
        set
        {
            enemiesKilled = value;
            if (IsTestScene)
                return;
            // Halving as a float rounds up in effect: with 7 structures, 3 kills is below 3.5 and
            // does not qualify, while 4 kills does.
            if (enemiesKilled >= maxEnemyAmount / 2f)//if we killed more than half and we havent gotten a point for killing half
            {
                halfEnemies = 1;
                if (PlayerPrefs.GetInt(CreateKey("halfKilled"), 0) != 1)
                {
                    PlayerPrefs.SetInt(CreateKey("halfKilled"), 1);
                    GameSettings.GetCurrentActiveProfile().Points += 1;
                    Debug.Log("Got point for killing half enemies.");
                    GotPointForKillingHalfEnemies = true;
                    GatheredPoints += 1;
                }

                // Nested, so the all-killed check only runs once the half check has passed.
                if (enemiesKilled >= maxEnemyAmount)
                {
                    fullEnemies = 1;
                    if (PlayerPrefs.GetInt(CreateKey("allKilled"), 0) != 1)//if we killed all enemies and we havent gotten a point for killing all
                    {
                        PlayerPrefs.SetInt(CreateKey("allKilled"), 1);
                        GameSettings.GetCurrentActiveProfile().Points += 1;
                        Debug.Log("Got point for killing all enemies.");
                        GotPointForKillingAllEnemies = true;
                        GatheredPoints += 1;
                    }
                }
            }
        }
    }

    public int CashEarned;

    bool showAd;

    /// <summary>
    /// Sets the static Instance and finds the tagged player. In a real level it instantiates the
    /// queued timeline prefab to count structures; otherwise it searches the scene, and -1 marks
    /// that no Timeline exists.
    /// </summary>
    void Awake()
    {
        TookDamage = false;
        GatheredPoints = 0;
        Instance = this;
        Player = GameObject.FindGameObjectWithTag("Player");

        if (Player)
        {
            PlayerShield = Player.GetComponentInChildren<IDamagable>();
        }

        if (GameSettings.TimelineToBePlayed != null)
        {
            Timeline t = Instantiate(GameSettings.TimelineToBePlayed).GetComponent<Timeline>();
            maxEnemyAmount = t.NumberOfStructuresToBeDestroyed();
        }
        else
        {
            Timeline t = FindObjectOfType<Timeline>();
            if (t == null)
                maxEnemyAmount = -1;
            else
                maxEnemyAmount = t.NumberOfStructuresToBeDestroyed();
        }
        Debug.Log("TOTAL POSSIBLE ENEMIES TO KILL: " + maxEnemyAmount);
    }

    public void OnGameOver()
    {
        if (!IsTestScene)
        {
            SaveScore();
            CalculateCash();
        }

        // Destroys the player's parent object, so the tagged player must have a parent.
        Destroy(Player.transform.parent.gameObject);
        // Set after paying, so sector-finish calls that come later pay no cash, save no score and
        // grant no completion point.
        GameOver = true;
        if (OnGameOverPlayerDied != null) OnGameOverPlayerDied.Invoke();
    }

    public int GetCash()
    {
        // Sector points range from 0 to 4. For example, if half and all enemies were killed but
        // damage was taken, the total is 2, so a score of 150 with CashModifier 1 yields 300 cash.
        // With no achievements the multiplier falls back to 1.
        sectorGatheredPoints = halfEnemies + fullEnemies + completeSector + noDamage;
        Debug.Log("Sector points = " + sectorGatheredPoints);
        if (sectorGatheredPoints > 0)
            return (int)(GameScore.GetScore() * sectorGatheredPoints * CashModifier);
        else
            return (int)(GameScore.GetScore() * 1 * CashModifier);
    }

    public int GetScore()
    {
        sectorGatheredPoints = halfEnemies + fullEnemies + completeSector + noDamage;

    if (sectorGatheredPoints > 0)
            return (int)(GameScore.GetScore() * sectorGatheredPoints * ScoreModifier);
        else
            return (int)(GameScore.GetScore() * 1 * ScoreModifier);
    }

    public void SaveScore()
    {
        if (IsTestScene)
            return;
        // The stored float is compared against the scaled integer score, and the key is
        // overwritten only when the new score is higher, keeping a best score per key.
        string key = CreateKey("score");
        int freshScore = GetScore();
        float cur = PlayerPrefs.GetFloat(key, 0);
        if (cur < freshScore)
        {
            Debug.Log("Score is saved! " + freshScore);
            PlayerPrefs.SetFloat(key, freshScore);
        }
    }

    /// <summary>
    /// Adds to the active profile's cash each call; after a game over, which pays, the sector phases
    /// do not call it again.
    /// </summary>
    void CalculateCash()
    {
        CashEarned = GetCash();
        GameSettings.GetCurrentActiveProfile().Cash += CashEarned;
    }

    /// <summary>
    /// Unlike phase 2 this runs in test scenes too, but there it awards no points and no cash.
    /// </summary>
    public void OnFinishedSectorPhase1()
    {
        Debug.Log("PHASE 1 CALLED");
        completeSector = 1;
        // The completion point is skipped after game over or in a test scene, but completeSector
        // is still set so the multiplier counts it.
        if (!GameOver && !IsTestScene && PlayerPrefs.GetInt(CreateKey("finishedLevel"), 0) != 1)
        {
            PlayerPrefs.SetInt(CreateKey("finishedLevel"), 1);
            GameSettings.GetCurrentActiveProfile().Points += 1;
            GatheredPoints += 1;
            GotPointForCompleteingLevel = true;
            Debug.Log("Got point for completing level.");
        }
        // Unlike the completion point, the no-damage point has no GameOver check.
        if (!TookDamage)
        {
            noDamage = 1;
            if (!IsTestScene && PlayerPrefs.GetInt(CreateKey("tookDamage"), 0) != 1)
            {
                PlayerPrefs.SetInt(CreateKey("tookDamage"), 1);
                GameSettings.GetCurrentActiveProfile().Points += 1;
                GotPointForSurvivingWithNoDamageTaken = true;
                Debug.Log("Got point for not taking any damage");
                GatheredPoints += 1;
            }
        }
        if (OnGameOverPlayerFinishedSectorPhase1 != null) OnGameOverPlayerFinishedSectorPhase1.Invoke();
        if (!GameOver && !IsTestScene)
        {
            CalculateCash();
            SaveScore();
        }
        // Makes LoadLevel call the ad manager on the next level load.
        showAd = true;
    }

    public void OnFinishedSectorPhase2()
    {
        //End of level, non test scene - register the score and points to player profile
        if (IsTestScene)
            return;
        completeSector = 1;
        if (!GameOver && PlayerPrefs.GetInt(CreateKey("finishedLevel"), 0) != 1)
        {
            PlayerPrefs.SetInt(CreateKey("finishedLevel"), 1);
            GameSettings.GetCurrentActiveProfile().Points += 1;
            GatheredPoints += 1;
            GotPointForCompleteingLevel = true;
            Debug.Log("Got point for completing level.");
        }
        if (!TookDamage)
        {
            noDamage = 1;
            if (PlayerPrefs.GetInt(CreateKey("tookDamage"), 0) != 1)
            {
                PlayerPrefs.SetInt(CreateKey("tookDamage"), 1);
                GameSettings.GetCurrentActiveProfile().Points += 1;
                GotPointForSurvivingWithNoDamageTaken = true;
                Debug.Log("Got point for not taking any damage");
                GatheredPoints += 1;
            }
            
        }
        if (OnGameOverPlayerFinishedSectorPhase2 != null) OnGameOverPlayerFinishedSectorPhase2.Invoke();
        if (!GameOver)
        {
            CalculateCash();
            SaveScore();
        }
        showAd = true;
    }

    public void AddScore(int amount){
        GameScore.AddScore(amount);
    }

    public string CreateKey(string key){
        // For scene Level1, sector 2, key score and profile 0, the result is level1_2_ followed by
        // the difficulty state and then score0.
        return SceneManager.GetActiveScene().name.ToLower()+"_"+GameSettings.CurrentSector+"_"+GameSettings.DifficultyState+key+GameSettings.SelectedProfile;
    }

    public void RestartScene(){
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void LoadLevel(int id)
    {
		if (showAd && ADManager.Instance!=null)
			ADManager.Instance.OnCompleted (); //show ad
		// Time.timeScale is static and persists across scene loads, so a slowed or paused game is
		// restored before loading.
		Time.timeScale = 1;
        SceneManager.LoadScene(id);
    }
}
