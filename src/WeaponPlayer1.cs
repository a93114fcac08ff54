/*
 * Projectile gun: each Shot plays the attached AudioSource and spawns one pooled projectile at
 * every shoot point of the current upgrade. It blinks the matching muzzle and launches the
 * projectile along world forward with ShotForce.
 */
using System;
using PathologicalGames;
using UnityEngine;
using UnityEngine.Events;

public class WeaponPlayer1 : Weapon
{
    [Serializable]
    public class Upgrade
    {
        public Transform[] ShootPoints;
        public Muzzle[] Muzzles;
        public float Damage = 10;
        public UnityEvent OnUpgrade;
    }
    [Tooltip("Custom multiplier to control speed of projectiles")]
    public float ShotForce = 10;
    public Upgrade[] Upgrades;
    public GameObject Projectile;
    private const float DestroyAfter = 5;
    public UnityEvent OnShot;
    public UnityEvent OnReleased;
    void Awake()
    {
        maxUpgradeLevel = Upgrades.Length - 1;
        UpgradeLevel = GameSettings.GetCurrentActiveProfile().PlayerWeapon1Upgrade;
    }
    public override void OnUpgradeChanged()
    {
        var events = Upgrades[UpgradeLevel].OnUpgrade;

        events?.Invoke();
    }

    public override void Shot()
    {
        OnShot?.Invoke();
        GetComponent<AudioSource>().Play();
        var upgrade = Upgrades[UpgradeLevel];
        // ShootPoints and Muzzles are indexed together, so each upgrade needs at least as many
        // muzzles as shoot points.
        for (var i = 0; i < upgrade.ShootPoints.Length; i++)
        {
            Spawn(upgrade.ShootPoints[i].position);
            upgrade.Muzzles[i].Blink();
        }
    }

    public override void OnRelease()
    {
        OnReleased?.Invoke();
    }

    private void Spawn(Vector3 pos)
    {
        var p = PoolManager.Pools["Projectiles"].Spawn(Projectile, pos, Quaternion.Euler(Projectile.transform.eulerAngles));
        var _projectile = p.GetComponent<Projectile>();
        _projectile.DamageAmount = Upgrades[UpgradeLevel].Damage;

        var _rigidbody = p.GetComponent<Rigidbody>();
        // A reused pooled body would keep its old motion, so velocity is zeroed first.
        // VelocityChange ignores mass, so ShotForce 10 gives a speed of 10.
        _rigidbody.velocity = Vector3.zero;
        _rigidbody.angularVelocity = Vector3.zero;
        _rigidbody.AddForce(Vector3.forward * ShotForce, ForceMode.VelocityChange);
    }
}
