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
        // The setter clamps to 0 through 6, but OnUpgrade bypasses it.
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
        // Increments the field directly without a clamp, so Upgrades needs more entries than
        // pickups received or this throws.
        upgradeLevel += 1;
        playerControl.Speed = Upgrades[upgradeLevel].Speed;
    }
}
