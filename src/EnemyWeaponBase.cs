/*
 * Shared flags and an overridable no-op Shot for enemy weapons.
 */
using UnityEngine;


public class EnemyWeaponBase : MonoBehaviour
{
    public bool ShotAtStart = true;
    public bool Loop = true;

    public virtual void Shot()
    {

    }
}
