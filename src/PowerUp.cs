/*
 * Pickup triggered when an object tagged "Player" enters it. It raises OnPowerUp, changes the fire
 * rate of the player's weapon slots 0 and 1 and the laser factor of slot 2, then destroys itself.
 * Each stat is either set to a fixed New value or shifted by an Add amount.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour {

    public UnityEngine.Events.UnityEvent OnPowerUp;

    public float AddToFireRate;
    public float AddToFactor;

    [Header ("Changing this value to values higher than zero will change weapon 1 and 2 fire rate to a specified value")]
    public float NewFireRate = -1;

    [Header("Changing this value to values higher than zero will change laser factor to a specified value")]
    public float NewFactor = -1;

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (OnPowerUp != null)
                OnPowerUp.Invoke();

            ChangeProjectileWeapon(0);
            ChangeProjectileWeapon(1);
            ChangeLaserFactor();


            Destroy(this.gameObject);
        }
    }

    public void ChangeLaserFactor()
    {
        // Casts slot 2's weapon to WeaponPlayer3. Any other type in that slot throws
        // InvalidCastException.
        WeaponPlayer3 laser = (WeaponPlayer3)(Manager.Instance.Player.GetComponent<PlayerController>().WeaponSystem.Weapons[2].weapon);

        // A NewFactor of 0 counts as set here (>= 0), unlike NewFireRate, which needs > 0.
        // Example: NewFactor 2 and AddToFactor 0.5 give Factor 2.5; with the default -1, Factor
        // rises by 0.5.
        if (NewFactor >= 0)
        {
            laser.Factor = NewFactor + AddToFactor;
        }
        else
        {
            laser.Factor += AddToFactor;
        }
    }

    public void ChangeProjectileWeapon(int id)
    {
        Weapon weapon = Manager.Instance.Player.GetComponent<PlayerController>().WeaponSystem.Weapons[id].weapon;

        if (NewFireRate > 0)
        {
            weapon.FireRate = NewFireRate;
        }
        else
        {
            // Only a FireRate of at least 0.1 is changed. Example: 0.12 with AddToFireRate -0.05
            // becomes 0.07, and later pickups leave it at 0.07 and log a message.
            if (weapon.FireRate >= 0.1)
            {
                weapon.FireRate += AddToFireRate;
                Debug.Log(weapon.FireRate);
            }
            else
            {
                Debug.Log("Maximum firerate reached");
            }


        }
       
    }
}
