/*
 * A drone weapon that fires one pooled projectile from each shot point of the current upgrade, on
 * each active drone, pushed straight along that drone's yaw offset from Drones. Awake sets the
 * upgrade range and the starting level from the active profile, and OnUpgradeChanged fires the
 * event for that level.
 */
using UnityEngine;
using UnityEngine.Events;

public class WeaponDrone1 : Weapon {

	public GameObject Drone1;
	public GameObject Drone2;

	public Drones DroneReference;

	[System.Serializable]
	public class Upgrade{
		public Transform[] ShootPointsDrone1;
		public Transform[] ShootPointsDrone2;
		public UnityEvent OnUpgrade;
		public float Damage = 10.0f;

	}

	public Upgrade[] Upgrades;

	public GameObject Projectile;
	public float ShotForce = 10f;
	public float DestroyAfter = 5.0f;




	void Awake()
	{
		maxUpgradeLevel = Upgrades.Length-1;	
		UpgradeLevel = GameSettings.GetCurrentActiveProfile().DronesWeapons;
	}

	public override void OnUpgradeChanged()
	{
		var e = Upgrades[UpgradeLevel].OnUpgrade;
		if(e != null)
			e.Invoke();
	}

	public override void Shot()
	{
		Upgrade SelectedUpgrade = Upgrades[UpgradeLevel];

		float offsetAngle = DroneReference.GetOffsetAngle();

		// ShootPointsDrone2 is indexed by the same i, so it needs at least as many entries as
		// ShootPointsDrone1.
		for(int i = 0; i < SelectedUpgrade.ShootPointsDrone1.Length; i++	)
		{
			if(Drone1.activeSelf)
				Spawn((SelectedUpgrade.ShootPointsDrone1[i].position), offsetAngle);
			if(Drone2.activeSelf)
				Spawn((SelectedUpgrade.ShootPointsDrone2[i].position),-offsetAngle);
		}

	}

	void Spawn(Vector3 pos, float angle)
	{
		// Rotates the projectile and pushes it along the same yaw; drone 2 gets the negated angle.
		// Velocities are cleared first because pooled bodies are reused.
		Transform Proj1 = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(Projectile, pos, Quaternion.Euler(Projectile.transform.eulerAngles+new Vector3(0,angle,0)));
		Rigidbody rb = Proj1.GetComponent<Rigidbody>();
		rb.angularVelocity = Vector3.zero;
		rb.velocity = Vector3.zero;
		rb.AddForce(Quaternion.Euler(new Vector3(0,angle,0))*Vector3.forward*ShotForce, ForceMode.Impulse);

		Projectile p = Proj1.GetComponent<Projectile>();

		p.DamageAmount = Upgrades[UpgradeLevel].Damage;

	}
}
