/*
 * Keeps one player's save data in Unity's PlayerPrefs, keyed by a numeric profile ID so several
 * profiles can share the same store. Each property reads or writes one key formed from the ID and
 * the stat name. Per-sector progress uses keys made from the level's scene name, sector index,
 * difficulty index, a stat name and the ID. Reset, NumberOfPoints and the score methods walk the
 * Levels array of a LevelsManager component that must be on the passed prefab.
 */
using UnityEngine;

public class Profile {

    /// <summary>
    /// Prefix for the profile keys and suffix for the sector keys; ID 3 gives keys like "3Name" and
    /// "scene_0_1score3".
    /// </summary>
    private int ID;

    public Profile(int id)
    {
        ID = id;
    }

    public string Name
    {
        // The empty "" forces string concatenation, so ID 3 reads "3Name"; PlayerPrefs returns an
        // empty string while the key is unset.
        get { return PlayerPrefs.GetString("" + ID + "Name"); }
        set { PlayerPrefs.SetString("" + ID + "Name", value); }
    }

    public int Points
    {
        // Unset integer stats read back as 0.
        get { return PlayerPrefs.GetInt("" + ID + "Points"); }
        set { PlayerPrefs.SetInt("" + ID + "Points", value); }
    }

    public int Cash
    {
        get { return PlayerPrefs.GetInt("" + ID + "Cash"); }
        set { PlayerPrefs.SetInt("" + ID + "Cash", value); }
    }

    public int PlayerDronesNumber
    {
        get { return PlayerPrefs.GetInt("" + ID + "PlayerDronesNumber"); }
        set { PlayerPrefs.SetInt("" + ID + "PlayerDronesNumber", value); }
    }

    public int PlayerSecWeaponUpgrade
    {
        get { return PlayerPrefs.GetInt("" + ID + "PlayerSecWeaponUpgrade"); }
        set { PlayerPrefs.SetInt("" + ID + "PlayerSecWeaponUpgrade", value); }
    }

    public int PlayerWeapon1Upgrade
    {
        get { return PlayerPrefs.GetInt("" + ID + "PlayerWeapon1Upgrade"); }
        set { PlayerPrefs.SetInt("" + ID + "PlayerWeapon1Upgrade", value); }
    }

    public int PlayerWeapon2Upgrade
    {
        get { return PlayerPrefs.GetInt("" + ID + "PlayerWeapon2Upgrade"); }
        set { PlayerPrefs.SetInt("" + ID + "PlayerWeapon2Upgrade", value); }
    }

    public int PlayerWeapon3Upgrade
    {
        get { return PlayerPrefs.GetInt("" + ID + "PlayerWeapon3Upgrade"); }
        set { PlayerPrefs.SetInt("" + ID + "PlayerWeapon3Upgrade", value); }
    }

    public int ThrustersUpgrade
    {
        get { return PlayerPrefs.GetInt("" + ID + "ThrustersUpgrade"); }
        set { PlayerPrefs.SetInt("" + ID + "ThrustersUpgrade", value); }
    }

    public int ShieldUpgrade
    {
        get { return PlayerPrefs.GetInt("" + ID + "ShieldUpgrade"); }
        set { PlayerPrefs.SetInt("" + ID + "ShieldUpgrade", value); }
    }

    public int AvatarID
    {
        // Concatenating ID with a string literal gives the same "3AvatarID" form as the "" + ID
        // keys above.
        get { return PlayerPrefs.GetInt(ID + "AvatarID"); }
        set { PlayerPrefs.SetInt(ID + "AvatarID", value); }
    }
    public int DronesWeapons
    {
        get { return PlayerPrefs.GetInt(ID + "DronesWeapons"); }
        set { PlayerPrefs.SetInt(ID + "DronesWeapons", value); }
    }
    /// <summary>
    /// Deletes every profile key, then the sector progress keys and the avatar unlock flags;
    /// maxAvatars sets how many avatar indices, from 0, are cleared.
    /// </summary>
    public void Reset(GameObject lmPrefab, int maxAvatars)
    {
        // Points is read before its key is deleted, because it decides which sector keys are
        // removed below.
        var points = Points;
        PlayerPrefs.DeleteKey(ID + "PlayerWeapon3Upgrade");
        PlayerPrefs.DeleteKey(ID + "PlayerWeapon2Upgrade");
        PlayerPrefs.DeleteKey(ID + "PlayerWeapon1Upgrade");
        PlayerPrefs.DeleteKey(ID + "PlayerSecWeaponUpgrade");
        PlayerPrefs.DeleteKey(ID + "PlayerDronesNumber");
        PlayerPrefs.DeleteKey(ID + "ThrustersUpgrade");
        PlayerPrefs.DeleteKey(ID + "ShieldUpgrade");
        PlayerPrefs.DeleteKey(ID + "Cash");
        PlayerPrefs.DeleteKey(ID + "Score");
        PlayerPrefs.DeleteKey(ID + "Points");
        PlayerPrefs.DeleteKey(ID + "Name");
        PlayerPrefs.DeleteKey(ID + "AvatarID");
        PlayerPrefs.DeleteKey(ID + "DronesWeapons");
        GameLevel[] AllLevels = lmPrefab.GetComponent<LevelsManager>().Levels;
        for (int i = 0; i < AllLevels.Length; i++)
        { 
            for (int j = 0; j < AllLevels[i].LevelSectors.Length; j++)
            {
                // Difficulty indices 0 to 3, matching the diff argument of the lookup methods.
                for (int k = 0; k < 4; k++)
                {
                    // Only sectors whose unlock threshold the old points reached get their keys
                    // deleted; for example with 50 points a sector needing 80 is skipped.
                    if (AllLevels[i].LevelSectors[j].PointsTillUnlocked <= points)
                    {
                        PlayerPrefs.DeleteKey(AllLevels[i].GetSceneName + "_" + j + "_" + k + "halfKilled" + ID);
                        PlayerPrefs.DeleteKey(AllLevels[i].GetSceneName + "_" + j + "_" + k + "allKilled" + ID);
                        PlayerPrefs.DeleteKey(AllLevels[i].GetSceneName + "_" + j + "_" + k + "finishedLevel" + ID);
                        PlayerPrefs.DeleteKey(AllLevels[i].GetSceneName + "_" + j + "_" + k + "tookDamage" + ID);
                        PlayerPrefs.DeleteKey(AllLevels[i].GetSceneName + "_" + j + "_" + k + "score" + ID);
                    }
                }
            }
        }
        // Avatar 0 has no key to clear because IsAvatarUnlocked treats it as always open.
        for (int i = 0; i < maxAvatars; i++)
        {
            PlayerPrefs.DeleteKey(ID + "Avatar" + i);
        }
    }

    /// <summary>
    /// Adds the four integer stat flags of one sector at one difficulty; the float score key is not
    /// included.
    /// </summary>
    public int NumberOfPoints(GameObject lmPrefab, int level, int sector, int diffLevel)
    {
        var allLevels = lmPrefab.GetComponent<LevelsManager>().Levels;
        var points = 0;
        points += PlayerPrefs.GetInt(allLevels[level].GetSceneName + "_" + sector + "_" + diffLevel + "halfKilled" + ID);
        points += PlayerPrefs.GetInt(allLevels[level].GetSceneName + "_" + sector + "_" + diffLevel + "allKilled" + ID);
        points += PlayerPrefs.GetInt(allLevels[level].GetSceneName + "_" + sector + "_" + diffLevel + "finishedLevel" + ID);
        points += PlayerPrefs.GetInt(allLevels[level].GetSceneName + "_" + sector + "_" + diffLevel + "tookDamage" + ID);
        return points;
    }

    public bool IsAvatarUnlocked(int id)
    {
        // Avatar 0 counts as unlocked without any stored flag.
        if (id == 0)
            return true;
        // Any stored value other than 1, or no key, means locked.
        if (PlayerPrefs.GetInt(ID + "Avatar" + id, 0) == 1)
            return true;
        return false;
    }

    public void UnlockAvatar(int id)
    {
        PlayerPrefs.SetInt(ID + "Avatar" + id, 1);
    }

    public float GetAllScores(GameObject lmPrefab)
    {
        var res = 0f;
        var lm = lmPrefab.GetComponent<LevelsManager>();
        var AllLevels = lm.Levels;
        // The loop runs difficulty outside sector, but the arguments are passed in level, sector,
        // difficulty order to match GetScoreForSector.
        for (int i = 0; i < AllLevels.Length; i++)
            for (int j = 0; j < 4; j++)
                for (int k = 0; k < AllLevels[i].LevelSectors.Length; k++)
                    res += GetScoreForSector(lm, i, k, j);
        return res;
    }

    public float GetScoreForSector(LevelsManager lm, int level, int sector, int diff)
    {
        var allLevels = lm.Levels;
        // Missing score keys read as 0, so unplayed sectors add nothing to GetAllScores.
        return PlayerPrefs.GetFloat(allLevels[level].GetSceneName.ToLower() + "_" + sector + "_" + diff + "score" + ID);
    }
}
