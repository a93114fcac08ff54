/*
 * A drone weapon that fires fans of pooled projectiles from each active drone. Each drone fires
 * one optional straight shot from a center point, plus left and right shot points whose angles
 * widen by Angle with each shot. Shot resets the four per-drone fan angles from Angle and the
 * Drones offset, then calls Spawn for each point. Spawn reads and advances those angles, so within
 * one Shot the left and right shots must go in loop order. Awake and OnUpgradeChanged handle the
 * upgrade level from the active profile.
 */
using UnityEngine;
using UnityEngine.Events;

public class WeaponDrone2 : Weapon {

	public Drones DronesReference;
	
	public GameObject Drone1;
	public GameObject Drone2;

	[System.Serializable]
	public class Upgrade{
		public Transform CenterShotPointDrone1;
        public Transform CenterShotPointDrone2;
        public Transform[] LeftShotPointsDrone1;
		public Transform[] RightShotPointsDrone1;
        public Transform[] LeftShotPointsDrone2;
        public Transform[] RightShotPointsDrone2;
        public UnityEvent OnUpgrade;
		public float Damage = 100;
	}

	public Upgrade[] Upgrades;

	public GameObject Projectile;
	public float Angle = 10;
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

	/// <summary>
	/// Running fan angles, reset by each Shot and stepped by Spawn.
	/// </summary>
	float LeftAngleDrone1 = 0.0f;
    float RightAngleDrone1 = 0.0f;
    float RightAngleDrone2 = 0.0f;
    float LeftAngleDrone2 = 0.0f;

    public override void Shot()
	{

		float offsetAngle = DronesReference.GetOffsetAngle();

        // The drone yaw narrows one side's fan and widens the other, opposite for each drone. For
        // example, with Angle 10 and offset 5, drone 1 gets left 5 and right 15, and drone 2 gets
        // left 15 and right 5.
        LeftAngleDrone1 = Angle - offsetAngle;
        LeftAngleDrone2 = Angle + offsetAngle;

        RightAngleDrone1 = Angle + offsetAngle;
        RightAngleDrone2 = Angle - offsetAngle;

		Upgrade SelectedUpgrade = Upgrades[UpgradeLevel];

		// The loop count comes from drone 1's arrays, so every left and right array needs at least
		// shotCount entries; a null entry skips that shot.
		int shotCount = Mathf.Max(SelectedUpgrade.LeftShotPointsDrone1.Length, SelectedUpgrade.RightShotPointsDrone1.Length);

		for(int i = 0; i < shotCount; i++	)
		{
			if(SelectedUpgrade.LeftShotPointsDrone1[i] && Drone1.activeSelf) Spawn(SelectedUpgrade.LeftShotPointsDrone1[i], true, 1);
            if(SelectedUpgrade.LeftShotPointsDrone2[i] && Drone2.activeSelf) Spawn(SelectedUpgrade.LeftShotPointsDrone2[i], true, 2);

            if (SelectedUpgrade.RightShotPointsDrone1[i] && Drone1.activeSelf) Spawn(SelectedUpgrade.RightShotPointsDrone1[i], false, 1);
            if (SelectedUpgrade.RightShotPointsDrone2[i] && Drone2.activeSelf) Spawn(SelectedUpgrade.RightShotPointsDrone2[i], false, 2);
        }
        if (SelectedUpgrade.CenterShotPointDrone1 && Drone1.activeSelf) Spawn(SelectedUpgrade.CenterShotPointDrone1, null, 1);
        if (SelectedUpgrade.CenterShotPointDrone2 && Drone2.activeSelf) Spawn(SelectedUpgrade.CenterShotPointDrone2, null, 2);
    }

	/// <summary>
	/// left set to true, false or null picks the left fan, the right fan or a straight shot; drone
	/// 1 or 2 picks whose angles are read and updated.
	/// </summary>
	void Spawn(Transform t, bool? left, int drone)
	{
        var leftAngle = 0.0f;
        var rightAngle = 0.0f;

        if (drone == 1)
        {
            leftAngle = LeftAngleDrone1;
            rightAngle = RightAngleDrone1;
        }
        else if(drone == 2) {
            leftAngle = LeftAngleDrone2;
            rightAngle = RightAngleDrone2;
        }

        Transform Proj1 = PathologicalGames.PoolManager.Pools["Projectiles"].Spawn(Projectile, t.position, Quaternion.identity);
        // A straight shot keeps the identity rotation and forward push, and it leaves the fan
        // angles unchanged.
        Vector3 ForceVec = Vector3.forward;

        var p = Proj1.GetComponent<Projectile>();
        p.DamageAmount = Upgrades[UpgradeLevel].Damage;

        if (left == true)
        {    
            var newRotation = Proj1.transform.localEulerAngles;
            // Left shots use negative yaw, so a left angle of 5 aims 5 degrees left of forward.
            newRotation.y = -leftAngle;
            Proj1.transform.localEulerAngles = newRotation;

            ForceVec = Quaternion.Euler(0, -leftAngle, 0)*Vector3.forward;

			// Steps the fan outward, so successive left shots with Angle 10 starting at 5 go to 5,
			// 15 and 25.
			leftAngle += Angle;
        }
        else if (left == false)
        {
            var newRotation = Proj1.transform.localEulerAngles;
            newRotation.y = rightAngle;
            Proj1.transform.localEulerAngles = newRotation;

            ForceVec = Quaternion.Euler(0, rightAngle, 0) * Vector3.forward;

			rightAngle += Angle;
		}

       
		Rigidbody rb = Proj1.GetComponent<Rigidbody>();
		rb.angularVelocity = Vector3.zero;
		// Velocities are cleared because pooled bodies are reused.
		rb.velocity = Vector3.zero;
		rb.AddForce(ForceVec.normalized*ShotForce, ForceMode.Impulse);

        // Writes the stepped angles back so the next Spawn for this drone continues the fan.
        if (drone == 1)
        {
            LeftAngleDrone1 = leftAngle;
            RightAngleDrone1 = rightAngle;
        }
        else if (drone == 2)
        {
            LeftAngleDrone2 = leftAngle;
            RightAngleDrone2 = rightAngle;
        }
    }
}
