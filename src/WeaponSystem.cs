using UnityEngine;

/// <summary>
/// The ship's guns: fires the selected weapon and its drone weapon while the screen is touched, and
/// takes weapon, drone and booster pickups.
/// </summary>
public class WeaponSystem : MonoBehaviour
{
    [System.Serializable]
    public class WeaponSlot
    {
        public Weapon weapon;
        public Weapon droneWeapon;
        public DronePosition DronePosition;
    }

    /// <summary>
    /// WeaponPlayer1, 2 and 3 in that order, each with its drone weapon.
    /// </summary>
    public WeaponSlot[] Weapons;
    public int SelectedWeapon;
    public Drones Drone;

    void Start()
    {
        SelectWeapon(SelectedWeapon);
    }

    void Update()
    {
        if (Input.touchCount == 0)
            return;

        WeaponSlot slot = Weapons[SelectedWeapon];
        if (Input.GetTouch(0).phase == TouchPhase.Ended)
        {
            slot.weapon.Disable();
            slot.droneWeapon.Disable();
        }
        else
        {
            slot.weapon.OnPress();
            slot.droneWeapon.OnPress();
        }
    }

    /// <summary>
    /// Disables the pair in use, then sets the drones' formation for the new one.
    /// </summary>
    public void SelectWeapon(int index)
    {
        Weapons[SelectedWeapon].weapon.Disable();
        Weapons[SelectedWeapon].droneWeapon.Disable();
        SelectedWeapon = index;
        Drone.SetDronesPosition(Weapons[index].DronePosition);
    }

    /// <summary>
    /// Takes a weapon, drone or booster pickup and destroys it; BoosterPack applies the boost.
    /// </summary>
    public void TriggerEnter(Collider other)
    {
        GameObject pickup = other.gameObject;
        if (pickup.CompareTag("PickupWeapon1"))
            SelectWeapon(0);
        else if (pickup.CompareTag("PickupWeapon2"))
            SelectWeapon(1);
        else if (pickup.CompareTag("PickupWeapon3"))
            SelectWeapon(2);
        else if (pickup.CompareTag("PickupDrone"))
            Drone.Add();
        else if (!pickup.CompareTag("PickupBooster"))
            return;

        Destroy(pickup);
    }
}
