/*
 * Laser weapon for two drones. On each Shot, every active drone casts a ray along world forward
 * from its centre and damages the first IDamagable it hits. Damage starts at MinDamage and grows
 * while the same target stays in the ray. It resets when the target changes or is lost, and on
 * OnRelease. The upgrade level sets beam length and width on both lightning pairs and invokes that
 * level's OnUpgrade event. Activation events are sent once per hold and cleared on release.
 */
using System;
using Forge3D;
using UnityEngine;
using UnityEngine.Events;

public class WeaponDrone3 : Weapon
{
    [Serializable]
    public class Upgrade
    {
        public float MinDamage;
        public float MaxDamage;
        public float Width;
        public float Distance;
        public UnityEvent OnUpgrade;
    }
    [Tooltip("How much do you need to hold the key to get the max damage")]
    public float Factor;
    public Upgrade[] Upgrades;
    public GameObject Drone1;
    public GameObject Drone2;
    public Transform Drone1Center;
    public Transform Drone2Center;
    public F3DLightning LaserDrone1;
    public F3DLightning LaserDrone1Effect;
    public F3DLightning LaserDrone2;
    public F3DLightning LaserDrone2Effect;
    public LayerMask AffectedLayers;

    private float CurrentDamageDrone1;
    private Transform DamageAppliedToDrone1;
    private float drone1time;
    private float CurrentDamageDrone2;
    private Transform DamageAppliedToDrone2;
    private float drone2time;
    private bool EventSentDrone1;
    private bool EventSentDrone2;
    public UnityEvent OnLaserDrone1Activated;
    public UnityEvent OnLaserDrone2Activated;
    public UnityEvent OnLaserDrone1DeActivated;
    public UnityEvent OnLaserDrone2DeActivated;
    private void Awake()
    {
        // Must come before the UpgradeLevel assignment, since the setter clamps to maxUpgradeLevel
        // and OnUpgradeChanged indexes Upgrades.
        maxUpgradeLevel = Upgrades.Length - 1;
        UpgradeLevel = GameSettings.GetCurrentActiveProfile().DronesWeapons;

        UpdateLighting();
    }

    public override void OnUpgradeChanged()
    {
        var events = Upgrades[UpgradeLevel].OnUpgrade;

        UpdateLighting();
        events?.Invoke();
    }

    public void UpdateLighting()
    {
        LaserDrone1.MaxBeamLength = Upgrades[UpgradeLevel].Distance;
        LaserDrone1Effect.MaxBeamLength = Upgrades[UpgradeLevel].Distance;
        LaserDrone2.MaxBeamLength = Upgrades[UpgradeLevel].Distance;
        LaserDrone2Effect.MaxBeamLength = Upgrades[UpgradeLevel].Distance;
        UpdateLighting(LaserDrone1.transform, LaserDrone1Effect.transform);
        UpdateLighting(LaserDrone2.transform, LaserDrone2Effect.transform);
    }

    private void UpdateLighting(Transform Lighting1, Transform Lighting2)
    {
        Lighting1.GetComponent<LineRenderer>().widthMultiplier = Upgrades[UpgradeLevel].Width;
        Lighting2.GetComponent<LineRenderer>().widthMultiplier = Upgrades[UpgradeLevel].Width;
        // Impact and muzzle scaling is taken only from the first transform's F3DLightning.
        var laser = Lighting1.GetComponent<F3DLightning>();
        laser.rayImpact.localScale = Vector3.one * Upgrades[UpgradeLevel].Width;
        laser.rayMuzzle.localScale = Vector3.one * Upgrades[UpgradeLevel].Width;
    }

    public override void Shot()
    {
        if (Drone1.activeSelf)
        {
            SetProjectileDrone1();
            // EventSentDrone1 limits the activation event to the first Shot of a hold until
            // OnRelease clears it.
            if (OnLaserDrone1Activated != null && !EventSentDrone1)
            {
                OnLaserDrone1Activated.Invoke();
                EventSentDrone1 = true;
            }
        }

        if (Drone2.activeSelf)
        {
            SetProjectileDrone2();
            if (OnLaserDrone2Activated != null && !EventSentDrone2)
            {
                OnLaserDrone2Activated.Invoke();
                EventSentDrone2 = true;
            }
        }
    }

    public override void OnRelease()
    {
        // Resets both growth timers to MinDamage / Factor (MinDamage 5, Factor 10 gives 0.5).
        // Staying on the same target then grows from there, while a new target restarts at
        // MinDamage.
        drone1time = Upgrades[UpgradeLevel].MinDamage / Factor;
        drone2time = drone1time;
        if (OnLaserDrone2DeActivated != null)
            OnLaserDrone2DeActivated.Invoke();
        if (OnLaserDrone1DeActivated != null)
            OnLaserDrone1DeActivated.Invoke();
        EventSentDrone2 = false;
        EventSentDrone1 = false;
    }

    private void ResetPosition(LineRenderer line)
    {
        line.SetPosition(0, Vector2.zero);
        line.SetPosition(1, Vector2.zero);
    }

    private void SetProjectileDrone1()
    {
        Upgrade upgrade = Upgrades[UpgradeLevel];
        RaycastHit hit;

        var dronePosition1 = Drone1Center.position;

        if (Physics.Raycast(dronePosition1, Vector3.forward, out hit, upgrade.Distance, AffectedLayers))
        {
            // A new target restarts the timer at MinDamage, so damage ramps per target rather than
            // per hold.
            if (DamageAppliedToDrone1 == null || DamageAppliedToDrone1 != hit.transform)
            {
                DamageAppliedToDrone1 = hit.transform;
                drone1time = upgrade.MinDamage;
            }

            drone1time += Time.deltaTime;
            // MinDamage 5, Factor 10, drone1time 6 and deltaTime 0.02 give 6*10*0.02+5 = 6.2 for
            // this frame, which is then clamped between MinDamage and MaxDamage.
            CurrentDamageDrone1 = (drone1time * Factor * Time.deltaTime) + upgrade.MinDamage;
            CurrentDamageDrone1 = Mathf.Clamp(CurrentDamageDrone1, upgrade.MinDamage, upgrade.MaxDamage);
        }
        else
        {
            DamageAppliedToDrone1 = null;
            drone1time = upgrade.MinDamage;
        }

        // After a miss the target is null, so no damage is dealt this frame.
        if (DamageAppliedToDrone1 != null)
        {
            var damagable = DamageAppliedToDrone1.GetComponent<IDamagable>();
            if (damagable != null)
            {
                damagable.ApplyDamage(CurrentDamageDrone1);
            }
        }
    }

    private void SetProjectileDrone2()
    {
        Upgrade upgrade = Upgrades[UpgradeLevel];
        RaycastHit hit;

        var dronePosition2 = Drone2Center.position;


        if (Physics.Raycast(dronePosition2, Vector3.forward, out hit, upgrade.Distance, AffectedLayers))
        {
            if (DamageAppliedToDrone2 == null || DamageAppliedToDrone2 != hit.transform)
            {
                drone2time = upgrade.MinDamage;
                DamageAppliedToDrone2 = hit.transform;
            }

            drone2time += Time.deltaTime;
            CurrentDamageDrone2 = (drone2time * Factor * Time.deltaTime) + upgrade.MinDamage;
            CurrentDamageDrone2 = Mathf.Clamp(CurrentDamageDrone2, upgrade.MinDamage, upgrade.MaxDamage);
        }
        else
        {
            drone2time = upgrade.MinDamage;
            // Drone 2 also drops its stored damage back to MinDamage on a miss.
            CurrentDamageDrone2 = upgrade.MinDamage;
            DamageAppliedToDrone2 = null;
        }

        if (DamageAppliedToDrone2 != null)
        {
            var damagable = DamageAppliedToDrone2.GetComponent<IDamagable>();
            if (damagable != null)
            {
                damagable.ApplyDamage(CurrentDamageDrone2);
            }
        }
    }
    /// <summary>
    /// Disabling runs the same timer reset and deactivation events as releasing fire.
    /// </summary>
    public override void Disable()
    {
        OnRelease();
    }
}
