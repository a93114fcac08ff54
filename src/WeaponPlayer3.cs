/*
 * Single held laser for the player: Shot casts a ray along world forward from this object and
 * damages the first IDamagable hit. Damage ramps up while the same target stays in the ray. The
 * upgrade sets beam length, width and impact/muzzle scale. OnLaserActivated fires once per hold
 * until OnRelease or Disable resets the timer and sends OnLaserDeActivated.
 */
using System;
using Forge3D;
using UnityEngine;
using UnityEngine.Events;

public class WeaponPlayer3 : Weapon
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
    public UnityEvent OnLaserActivated;
    public UnityEvent OnLaserDeActivated;
    public Upgrade[] Upgrades;
    public Transform Center;
    public LayerMask AffectedLayers;
    public float CurrentDamage;
    public float myTime;
    private Transform DamageAppliedTo;
    public F3DLightning Lighting1;
    public F3DLightning Lighting2;
    private bool EventSent;


    void Awake()
    {
        // Set before UpgradeLevel because the setter clamps to it and then runs OnUpgradeChanged.
        maxUpgradeLevel = Upgrades.Length - 1;
        UpgradeLevel = GameSettings.GetCurrentActiveProfile().PlayerWeapon3Upgrade;
        EventSent = false;
        UpdateEffect();
    }
    public override void OnUpgradeChanged()
    {
        UpdateEffect();
        var events = Upgrades[UpgradeLevel].OnUpgrade;

        events?.Invoke();
    }

    private void UpdateEffect()
    {
        Lighting1.MaxBeamLength = Lighting2.MaxBeamLength = Upgrades[UpgradeLevel].Distance;
        Lighting1.GetComponent<LineRenderer>().widthMultiplier = Lighting2.GetComponent<LineRenderer>().widthMultiplier = Upgrades[UpgradeLevel].Width;
        var laser = Lighting1.GetComponent<F3DLightning>();
        laser.rayImpact.localScale = Vector3.one * Upgrades[UpgradeLevel].Width;
        laser.rayMuzzle.localScale = Vector3.one * Upgrades[UpgradeLevel].Width;
    }

    public override void Shot()
    {
        if (OnLaserActivated != null && EventSent == false)
            OnLaserActivated.Invoke();
        EventSent = true;
        Upgrade upgrade = Upgrades[UpgradeLevel];
        RaycastHit hit;
        if (Physics.Raycast(this.transform.position, Vector3.forward, out hit, upgrade.Distance, AffectedLayers))
        {
            if (DamageAppliedTo == null || DamageAppliedTo != hit.transform)
            {
                // A new target restarts the ramp at MinDamage.
                myTime = upgrade.MinDamage;
                DamageAppliedTo = hit.transform;
            }

            myTime += Time.deltaTime;
            // With MinDamage 2, Factor 50, myTime 3 and deltaTime 0.02 the result is 3*50*0.02+2 =
            // 5, which is then clamped to 0..MaxDamage.
            CurrentDamage = (myTime * Factor * Time.deltaTime) + upgrade.MinDamage;
            CurrentDamage = Mathf.Clamp(CurrentDamage, 0, upgrade.MaxDamage);
        }
        else
        {
            // Losing the target clears it, so nothing is damaged until the ray hits again;
            // CurrentDamage keeps its last value.
            DamageAppliedTo = null;
            myTime = upgrade.MinDamage;
        }

        if (DamageAppliedTo != null)
        {
            var damagable = DamageAppliedTo.GetComponent<IDamagable>();
            if (damagable != null)
            {
                damagable.ApplyDamage(CurrentDamage);
            }
        }
    }
    public override void OnRelease()
    {
        // Weapon.OnPress also calls this between shots of a held input when FireRate is above 0,
        // so the ramp timer returns to MinDamage in each cooldown gap.
        myTime = Upgrades[UpgradeLevel].MinDamage;
        if (OnLaserDeActivated != null)
            OnLaserDeActivated.Invoke();
        EventSent = false;
    }

    public override void Disable()
    {
        OnRelease();
    }

}
