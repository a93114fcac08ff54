using UnityEngine;

public class BoosterPack : MonoBehaviour
{
    [System.Serializable]
    public class Upgrade
    {
        public Transform Add;
        public float Speed;
    }

    private int upgradeLevel = 0;
    public int UpgradeLevel
    {
        get
        {
            return upgradeLevel;
        }
        // The setter clamps to 0 through 6.
        set { upgradeLevel = Mathf.Clamp(value, 0, 6); }
    }

    public PlayerController playerControl;
    public Upgrade[] Upgrades;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("PickupBooster"))
        {
            OnUpgrade();
        }
    }

    void OnUpgrade()
    {
        // Entry 0 is the starting speed; once the last entry is reached, further pickups keep it.
        UpgradeLevel = Mathf.Clamp(upgradeLevel + 1, 0, Upgrades.Length - 1);
        playerControl.Speed = Upgrades[upgradeLevel].Speed;
    }
}
