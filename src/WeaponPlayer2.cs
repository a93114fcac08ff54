/*
 * Spread gun: each Shot fires pooled projectiles from the current upgrade's left and right shoot
 * points at widening yaw angles. It adds an optional centre shot straight along world forward and
 * blinks the matching muzzles. Left shots turn by negative multiples of Angle and right shots by
 * positive ones, counted per side within one Shot. Awake sets the yaw of the top upgrade's side
 * muzzles to the same sequence of angles.
 */
using System;
using PathologicalGames;
using UnityEngine;
using UnityEngine.Events;

public class WeaponPlayer2 : Weapon
{
    [Serializable]
    public class Upgrade
    {
        public float Damage;
        public Transform CenterShotPoint;
        public Transform[] LeftShotPoints;
        public Transform[] RightShotPoints;
        public Muzzle CenterMuzzle;
        public Muzzle[] LeftMuzzles;
        public Muzzle[] RightMuzzles;
        public UnityEvent OnUpgrade;
    }

    [Tooltip("Base shot angle")]
    public float Angle = 10;
    [Tooltip("Custom multiplier to control speed of projectiles")]
    public float ShotForce = 10;
    public Upgrade[] Upgrades;
    public GameObject Projectile;
    private const float DestroyAfter = 5;
    public UnityEvent OnShot;
    public UnityEvent OnReleased;
    private float LeftAngle;
    private float RightAngle;
    void Awake()
    {
        maxUpgradeLevel = Upgrades.Length - 1;
        UpgradeLevel = GameSettings.GetCurrentActiveProfile().PlayerWeapon2Upgrade;

        var valueL = Angle;
        var valueR = Angle;
        // Only the top upgrade's muzzles are rotated; with Angle 10 and three left muzzles their
        // yaw becomes -10, -20 and -30.
        var topUpgrade = Upgrades[maxUpgradeLevel];
        var lefts = topUpgrade.LeftMuzzles;
        var rights = topUpgrade.RightMuzzles;
        for (var i = 0; i < lefts.Length; i++)
        {
            var currentL = lefts[i].transform.localEulerAngles;
            currentL.y = -valueL;
            lefts[i].transform.localEulerAngles = currentL;
            valueL += Angle;
        }

        for (var i = 0; i < rights.Length; i++)
        {
            var currentR = rights[i].transform.localEulerAngles;
            currentR.y = valueR;
            rights[i].transform.localEulerAngles = currentR;
            valueR += Angle;
        }
    }
    public override void OnUpgradeChanged()
    {
        var events = Upgrades[UpgradeLevel].OnUpgrade;

        events?.Invoke();
    }

    public override void Shot()
    {
        OnShot?.Invoke();
        // Resetting both angles makes every volley restart at one Angle step; Spawn advances them
        // after each side shot.
        LeftAngle = Angle;
        RightAngle = Angle;
        var upgrade = Upgrades[UpgradeLevel];
        // The two sides may differ in length; the loop covers the longer one and skips indices a
        // side lacks or whose entry is unset.
        var count = Mathf.Max(upgrade.LeftShotPoints.Length, upgrade.RightShotPoints.Length);
        for (var i = 0; i < count; i++)
        {
            if (i < upgrade.LeftShotPoints.Length && upgrade.LeftShotPoints[i])
            {
                Spawn(upgrade.LeftShotPoints[i], true);
                // The muzzle arrays are indexed like the shot point arrays, so they must be at
                // least as long.
                upgrade.LeftMuzzles[i].Blink();
            }
            if (i < upgrade.RightShotPoints.Length && upgrade.RightShotPoints[i])
            {
                Spawn(upgrade.RightShotPoints[i], false);
                upgrade.RightMuzzles[i].Blink();
            }
        }

        if (upgrade.CenterShotPoint)
        {
            Spawn(upgrade.CenterShotPoint);
            if (upgrade.CenterMuzzle)
            {
                upgrade.CenterMuzzle.Blink();
            }
        }
    }
    private void Spawn(Transform t, bool? left = null)
    {
        var p = PoolManager.Pools["Projectiles"].Spawn(Projectile, t.position, Quaternion.Euler(Projectile.transform.eulerAngles));
        var _projectile = p.GetComponent<Projectile>();
        _projectile.DamageAmount = Upgrades[UpgradeLevel].Damage;
        var dir = Vector3.forward;
        // left is null for the centre shot, which keeps world forward; true and false pick the
        // side.
        if (left == true)
        {
            var angle = p.transform.localEulerAngles;
            angle.y = -LeftAngle;
            p.transform.localEulerAngles = angle;
            // The direction matches the projectile's yaw: with Angle 10 the first left shot goes
            // at -10° and the second at -20°, normalised before ShotForce is applied.
            dir = Quaternion.Euler(0, -LeftAngle, 0) * Vector3.forward;
            LeftAngle += Angle;
        }
        else if (left == false)
        {
            var angle = p.transform.localEulerAngles;
            angle.y = RightAngle;
            p.transform.localEulerAngles = angle;
            dir = Quaternion.Euler(0, RightAngle, 0) * Vector3.forward;
            RightAngle += Angle;
        }
        var _rigidbody = p.GetComponent<Rigidbody>();
        _rigidbody.velocity = Vector3.zero;
        _rigidbody.angularVelocity = Vector3.zero;
        _rigidbody.AddForce(dir.normalized * ShotForce, ForceMode.VelocityChange);
    }

    public override void OnRelease()
    {
        OnReleased?.Invoke();
    }
}
