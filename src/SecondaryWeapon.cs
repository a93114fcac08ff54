/*
 * Fires homing beams at whatever a sphere cast from LockEye toward LockPosition hits, spending one
 * stored shot per fire. Update restores one shot every OneShotPer seconds of the current upgrade,
 * up to MaxShots. In Auto mode it also tries to fire every AutoLockDelay seconds. Firing either
 * hands the target to DropdownEffect, which receives this weapon and may call Fire later, or
 * spawns the beam directly.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class SecondaryWeapon : MonoBehaviour
{
    [Serializable]
    public class Upgrade
    {
        public float OneShotPer;
        public float Damage;
    }

    public enum Mode { Auto, Manual }

    public SecondaryWeaponDropdownEffect DropdownEffect;
    public UnityEvent OnShotAdded;
    public UnityEvent OnShotRemoved;

    public Upgrade[] Upgrades;
    private int upgradeLevel;
    public int UpgradeLevel
    {
        get => upgradeLevel;
        set
        {
            // Clamped to a valid Upgrades index, so with 4 upgrades a stored profile value of 9
            // becomes 3 and -1 becomes 0.
            upgradeLevel = Mathf.Clamp(value, 0, Upgrades.Length - 1);
        }
    }

    public Transform LockEye;
    public Transform LockPosition;
    public float HoverRadius = 1;
    public float AutoLockDelay = 0.5f;
    private int leftShots;
    public int MaxShots = 6;
    
    public GameObject BeamPrefab;
    
    public Mode LockMode { get; private set; }
    public int LeftShots { get => leftShots; set => leftShots = value; }
    public LayerMask AffectedLayers;

    private float myTime;
    private float chargeTime;
    private bool charging;


    void Start()
    {
        LockMode = Mode.Auto;
        LeftShots = MaxShots;
        UpgradeLevel = GameSettings.GetCurrentActiveProfile().PlayerSecWeaponUpgrade;
        chargeTime = Upgrades[UpgradeLevel].OneShotPer;
    }

    void Update()
    {
        if (EnergyLevel.Instance != null)
            EnergyLevel.Instance.OnShotsAmountUpdated(LeftShots, MaxShots);
        // myTime grows whenever no auto fire happens, including in Manual mode, so switching back
        // to Auto fires on the next frame.
        if (LockMode == Mode.Auto && myTime >= AutoLockDelay)
        {
            TryFire();
            myTime = 0;
        }
        else
        {
            myTime += Time.deltaTime;
        }

        // When the countdown drops below zero, one shot is restored if below the cap and the timer
        // restarts; with OneShotPer 2, an empty 6-shot weapon is full after about 12 seconds.
        if (chargeTime < 0f)
        {
            if (LeftShots < MaxShots)
            {
                LeftShots++;
                if (OnShotAdded != null)
                {
                    OnShotAdded.Invoke();
                }
            }
            chargeTime = Upgrades[UpgradeLevel].OneShotPer;
        }
        chargeTime -= Time.deltaTime;
    }
    public void TryFire()
    {

            Transform target = ToLock();
            if (target && leftShots > 0)
            {
                if (DropdownEffect == null)
                {
                    Fire(target);
                }
                else
                {
                    DropdownEffect.StartEffect(target, this);
                }

                leftShots--;
                if (OnShotRemoved != null)
                {
                    OnShotRemoved.Invoke();
                }

            }
    }


    private Transform ToLock()
    {
        Vector3 direction = LockPosition.position - LockEye.position;
        RaycastHit hit;
        // When nothing is struck, hit stays default, so hit.transform is null and TryFire does
        // nothing.
        Physics.SphereCast(LockEye.position, HoverRadius, direction.normalized, out hit, 1000, AffectedLayers);

        return hit.transform;
    }

    public void SwitchMode()
    {
        if (LockMode == Mode.Manual)
            LockMode = Mode.Auto;
        else
            LockMode = Mode.Manual;
    }

    public void Fire(Transform locked)
    {
        if (locked)
        {
            Beam(this.transform.position, locked);
        }
    }

    private void Beam(Vector3 spawnPos, Transform target)
    {
        GameObject beam = Instantiate(BeamPrefab, spawnPos, Quaternion.identity);
        BeamFollow script = beam.GetComponent<BeamFollow>();
        script.StartPoint = spawnPos;
        // The integer Range overloads give x in -5..4 and y in -1..0, while z is a float in
        // -10..-5.
        script.ControlPoint = new Vector3(UnityEngine.Random.Range(-5, 5), UnityEngine.Random.Range(-1, 1), UnityEngine.Random.Range(-10f, -5f));
        script.EndPoint = target;
        script.Damage = Upgrades[upgradeLevel].Damage;
    }
}
