/*
 * Fires a weapon only when the player lies within AngleThreshold degrees of a watched transform's
 * forward axis, and waits at least OverwritesCooldown seconds between shots.
 */
using UnityEngine;

public class SniperMode : MonoBehaviour
{
    public Transform TransformThatIsLookingForward;
    public EnemyWeaponBase Weapon;
    public float AngleThreshold = 5;
    public float OverwritesCooldown = 2;
    private float time;

    void Awake()
    {
        // Clearing Loop and ShotAtStart in Awake, before the weapon's Start runs, leaves all
        // firing to this component. The cooldown starts full, so the first shot waits too.
        time = OverwritesCooldown;
        Weapon.Loop = false;
        Weapon.ShotAtStart = false;
    }

    void Update()
    {
        if (Manager.Instance.Player != null)
        {
            Vector3 targetPos = Manager.Instance.Player.transform.position;

            Vector3 dir = targetPos - TransformThatIsLookingForward.position;
            

            float angle = Vector3.Angle(dir.normalized, TransformThatIsLookingForward.forward);

            if(angle < AngleThreshold && time <= 0)
            {
                Weapon.Shot();
                time = OverwritesCooldown;
            }
        }

        time -= Time.deltaTime;
    }
}
