/*
 * Level-select menu: on start it picks the furthest level and sector the profile's points unlock,
 * then lets the player step through levels, sectors and difficulties, refreshing medals and labels
 * on each change. Every selection ends in UpdateLevel, which also writes the chosen difficulty
 * into GameSettings and DifficultyFactor, so the global multipliers match what the menu shows.
 * Level and sector changes reset difficulty to 0 and climb as far as the unlock rules allow. Play
 * passes the chosen sector and its timeline prefab to GameSettings before loading the level scene
 * by its lower-cased name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public Sprite StarEmpty;//UI
    public Sprite Iron;
    public Sprite Copper;
    public Sprite Silver;
    public Sprite Gold;


    /// <summary>
    /// The first N images show the current difficulty's medal and the rest StarEmpty, where N is
    /// the profile's points for this level, sector and difficulty.
    /// </summary>
    public GameObject[] Medals;//UI

    public Image LevelImageUI;//UI
    public Text LevelTextUI;//UI
    public Text DiffTextUI;//UI
    public Text SectorTextUI;//UI

    public LevelsManager LevelM;
    public DifficultyLevel[] DifficultyLevels;

    int CurLevel = 0;
    int CurSector = 0;
    //0=I,1=C,2=S,3=G
    int CurDiff = 0;

    /// <summary>
    /// Profile point total read once in Start; every later unlock check uses this cached value.
    /// </summary>
    int points;
    
    void Start()
    {
        points = GameSettings.GetCurrentActiveProfile().Points;

        
        // Level 0 is always allowed; the walk moves up while the next level's threshold is within
        // points and stops at the first locked one. E.g. thresholds 0, 10, 30 with 25 points
        // select level 1.
        int level = 0;
        while (level + 1 < LevelM.Levels.Length)
        {
            if (points - LevelM.Levels[level + 1].PointsTillUnlocked >= 0)
            {
                level += 1;
            }
            else
                break;
        }

        int sector = 0;
        // Same walk over the chosen level's sectors, with sector 0 always allowed.
        while(sector + 1 < LevelM.Levels[level].LevelSectors.Length)
        {
            if (points - LevelM.Levels[level].LevelSectors[sector+1].PointsTillUnlocked >= 0)
            {
                sector +=1;
            }
            else
                break;
            
        }

        CurDiff = 0;
        CurLevel = level;
        CurSector = sector;

        UpdateLevel();
    }

    public void TrySelectNextLevel()
    {
        if (LevelM.Levels.Length <= CurLevel + 1)
        {
            return;
        }


        // Only the next level's threshold is compared with points.
        if (LevelM.Levels[CurLevel+1].PointsTillUnlocked > points)
        {
            return;
        }
        
        // After the reset to difficulty 0, the loop below repeats TrySelectNextDiff until it
        // fails, ending on the highest difficulty unlocked for the new selection.
        CurLevel++;
        CurSector = 0;
        CurDiff = 0;

        while (TrySelectNextDiff()) ;

        UpdateLevel();
    }

    public void TrySelectPrevLevel()
    {
        if(CurLevel > 0)
        {
            CurLevel--;
            CurSector = 0;
        }

        // Difficulty is reset and re-climbed even when already on the first level.
        CurDiff = 0;
        while (TrySelectNextDiff()) ;

        UpdateLevel();
        
    }

    public void TrySelectNextSector()
    {
        if(LevelM.Levels[CurLevel].LevelSectors.Length<=CurSector+1)
        {
            return;
        }
        if (LevelM.Levels[CurLevel].LevelSectors[CurSector+1].PointsTillUnlocked > points)
        {
            return;
        }

        CurSector++;
        CurDiff = 0;
        while (TrySelectNextDiff()) ;

        UpdateLevel();
    }

    public void TrySelectPrevSector()
    {
        // Earlier sectors are not rechecked against points.
        if (CurSector > 0)
            CurSector--;
        
        CurDiff = 0;
        while (TrySelectNextDiff()) ;

        UpdateLevel();
    }

    /// <summary>
    /// Moves up one difficulty and returns true, or returns false at the last difficulty or when
    /// the next one needs all four points and the current has fewer. E.g. if every level needs it,
    /// 4 points on Iron and 2 on Copper stop the climb at Copper.
    /// </summary>
    public bool TrySelectNextDiff()
    {
        if (DifficultyLevels.Length <= CurDiff+1)
        {
            return false;
        }

        // Because the ifs are nested, a next difficulty without the flag is always reachable.
        if (GameSettings.GetCurrentActiveProfile().NumberOfPoints(LevelM.gameObject, CurLevel, CurSector, CurDiff) != 4)
            if (DifficultyLevels[CurDiff + 1].AllFourPointsRequiredFromPreviousDiff == true)
            {
                return false;
            }

        CurDiff++;
        UpdateLevel();
        return true;
    }

    public void TrySelectPrevDiff()
    {
        // Stops at 0; moving down needs no unlock check.
        if (0 > CurDiff-1)
            return;
            
        CurDiff--;

        UpdateLevel();
    }

    /// <summary>
    /// Same steps as TrySelectNextDiff but returns nothing.
    /// </summary>
    public void SelectNextDiff()
    {
        if (DifficultyLevels.Length <= CurDiff + 1)
        {
            return;
        }

        if (GameSettings.GetCurrentActiveProfile().NumberOfPoints(LevelM.gameObject, CurLevel, CurSector, CurDiff) != 4)
        if (DifficultyLevels[CurDiff + 1].AllFourPointsRequiredFromPreviousDiff == true)
        {
            return;
        }

        CurDiff++;
        UpdateLevel();
    }

    public void UpdateLevel()
    {
        int medals = GameSettings.GetCurrentActiveProfile().NumberOfPoints(LevelM.gameObject, CurLevel, CurSector, CurDiff);

        for (int i = 0; i < Medals.Length; i++)
        {
            if (i < medals)
            {
                Image img = Medals[i].gameObject.GetComponent<Image>();
             
                // Difficulty index picks the sprite: 0 Iron, 1 Copper, 2 Silver, 3 Gold; a higher
                // index leaves the sprite unchanged.
                if(CurDiff == 0)
                    img.sprite = Iron;
                else if (CurDiff == 1)
                    img.sprite = Copper;
                else if (CurDiff == 2)
                    img.sprite = Silver;
                else if (CurDiff == 3)
                    img.sprite = Gold;
            }

            else
                Medals[i].gameObject.GetComponent<Image>().sprite = StarEmpty;
        }

        LevelImageUI.sprite = LevelM.Levels[CurLevel].SceneImage;
        LevelTextUI.text = LevelM.Levels[CurLevel].GetSceneName;
        SectorTextUI.text = LevelM.Levels[CurLevel].LevelSectors[CurSector].SectorName;
        DiffTextUI.text = DifficultyLevels[CurDiff].DifficultyLevelName;

        // Stores the index that MedalUI reads and pushes this difficulty's multipliers into
        // DifficultyFactor.
        GameSettings.DifficultyState = CurDiff;
        DifficultyFactor.UpdateDifficulty(DifficultyLevels[CurDiff]);
    }

    public void Play()
    {
        GameSettings.CurrentSector = CurSector;
        // Static fields keep these values across the scene load that follows.
        GameSettings.TimelineToBePlayed = LevelM.Levels[CurLevel].LevelSectors[CurSector].TimelinePrefab;
        bl_SceneLoaderUtils.GetLoader.LoadLevel(LevelM.Levels[CurLevel].GetSceneName);
    }

    public void LoadLevel(int level)
    {
        // Loads by build index directly, without the loader Play uses.
        SceneManager.LoadScene(level);
    }
}
