/*
 * Test-scene setup run in Awake. It pushes inspector values into the selected weapon's fire rate,
 * the laser factor and two optional drones. It then switches to profile index -1, resets that
 * profile with the LevelManager resource, and copies points, cash and upgrade levels into it.
 * Finally it stores the difficulty setting and applies the difficulty factors.
 */
using UnityEngine;

public class TestSceneValues : MonoBehaviour {

    public WeaponPlayer3 PlayerLaser;
    public WeaponSystem WeaponSys;
    public bool AddDrones;

    public float Firerate;
    public float LaserFactor;

    [Space(10)]
    public int Points;
    public int Cash;

    [Space(10)]
    public int PlayerDronesNumber;
    public int DronesWeapons;

    [Space(10)]
    public int PlayerSecWeaponUpgrade;
    public int PlayerWeapon1Upgrade;
    public int PlayerWeapon2Upgrade;
    public int PlayerWeapon3Upgrade;
    public int ThrustersUpgrade;
    public int ShieldUpgrade;

    [Space(10)]
    public int DifficultySettings;

    public float DiffFactor = 1;
    public float DamageFactor = 1;
    public float EnemyHealthFactor = 1;
    public float ScoreFactor = 1;
    public float CashFactor = 1;

    // Use this for initialization
    void Awake () {

        // Only the weapon at SelectedWeapon gets Firerate; the other slots keep their own values.
        WeaponSys.Weapons[WeaponSys.SelectedWeapon].weapon.FireRate = Firerate;
       
        if (AddDrones)
        {
            WeaponSys.Drone.Add();
            WeaponSys.Drone.Add();
        }
       
        PlayerLaser.Factor = LaserFactor;

        // Index -1 is the debugging profile that both calls below use.
        GameSettings.SelectedProfile = -1; //Use 'debugging profile'
        // The reset runs before the values below are written, so it does not overwrite them.
        GameSettings.GetCurrentActiveProfile().Reset((GameObject)Resources.Load("LevelManager"), -1);

        // A separate Profile built for index -1, the same index SelectedProfile now holds.
        Profile p = new Profile(-1);

        p.Points = Points;
        p.Cash = Cash;

        p.PlayerDronesNumber = PlayerDronesNumber;

        p.PlayerSecWeaponUpgrade = PlayerSecWeaponUpgrade;
        p.PlayerWeapon1Upgrade = PlayerWeapon1Upgrade;
        p.PlayerWeapon2Upgrade = PlayerWeapon2Upgrade;
        p.PlayerWeapon3Upgrade = PlayerWeapon3Upgrade;
        p.ThrustersUpgrade = ThrustersUpgrade;
        p.ShieldUpgrade = ShieldUpgrade;

        p.DronesWeapons = DronesWeapons;


        GameSettings.DifficultyState = DifficultySettings;
        // Each factor defaults to 1 in the inspector and is passed through a new DifficultyLevel.
        DifficultyFactor.UpdateDifficulty(new DifficultyLevel() { DiffFactor = DiffFactor , DamageFactor = DamageFactor ,EnemyHealthFactor = EnemyHealthFactor, ScoreFactor = ScoreFactor, CashFactor = CashFactor });

    }
	
}
