/*
 * Manages up to two companion drones: it activates them as they are collected, and each frame
 * either orbits them around OrbitAround or slides them toward fixed local positions.
 * SetDronesPosition switches between the FixedA and FixedB layouts and the orbit mode. In orbit
 * mode the MoveShips coroutine first brings both drones to FixedB's positions, and the orbit
 * starts only once it finishes. GetOffsetAngle reports the current layout's yaw to the drone
 * weapons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public enum DronePosition {FixedA, FixedB, Rotate}
public class Drones : MonoBehaviour {
	/// <summary>
	/// Number of active drones, kept within 0..2 by Add and Remove.
	/// </summary>
	public int Collected {get; private set;}

	public Transform Droid1;
	public Transform Droid2;

	[System.Serializable]
	public class FixedPos
	{
		public Vector3 Drone1LocalPosition;
		public Vector3 Drone2LocalPosition;
		public float DroneRotation;
	}

	public FixedPos FixedA;
	public FixedPos FixedB;

	public float DefaultOffsetAngle = 0.0f;

	public float RotateSpeed = 30.0f;
	public float MoveSpeed = 10.0f;

	public Transform OrbitAround;

	DronePosition DroneState;

	Vector3 Drone1Pos;
	Vector3 Drone2Pos;

	bool moving = false;
	void Awake()
	{
		// Starts with as many drones as the active profile records; a profile value above 2 still
		// leaves Collected at 2.
		int droneNumber = GameSettings.GetCurrentActiveProfile().PlayerDronesNumber;

		for(int i =0; i< droneNumber; i++)
			Add();
	}
	public void Update()
	{
		if(DroneState == DronePosition.Rotate)
		{
			// Orbiting waits while MoveShips is still bringing the drones into place.
			if(!moving)
			{
				// Rotates each drone's offset from OrbitAround about world up by RotateSpeed
				// degrees per second, so its distance stays the same. For example, at 30 and 60
				// fps each frame turns it 0.5 degrees.
				Vector3 dir = Droid1.position-OrbitAround.position;
				Vector3 rot = Quaternion.AngleAxis(Time.deltaTime*RotateSpeed, Vector3.up)*dir;
				Droid1.position = OrbitAround.position+rot;

				dir = Droid2.transform.position-OrbitAround.position;
				rot = Quaternion.AngleAxis(Time.deltaTime*RotateSpeed, Vector3.up)*dir;
				Droid2.position = OrbitAround.position+rot;
			}
		}
		else
		{
			// In the fixed layouts the drones glide at MoveSpeed units per second toward the local
			// targets chosen by SetDronesPosition.
			Droid1.localPosition = Vector3.MoveTowards(Droid1.localPosition, Drone1Pos, Time.deltaTime*MoveSpeed);
			Droid2.localPosition = Vector3.MoveTowards(Droid2.localPosition, Drone2Pos, Time.deltaTime*MoveSpeed);
		}
	}

	public void SetDronesPosition(DronePosition position)
	{
		// Stops a running MoveShips and clears moving, so the old transition no longer steers the
		// drones or blocks the orbit.
		StopAllCoroutines();
		moving = false;
		switch(position)
		{
			case DronePosition.FixedA:
				Drone1Pos = FixedA.Drone1LocalPosition;
				Drone2Pos = FixedA.Drone2LocalPosition;
				// Drone 2 always gets the mirrored yaw of drone 1.
				Droid1.rotation = Quaternion.Euler(0,FixedA.DroneRotation,0);
				Droid2.rotation = Quaternion.Euler(0, -FixedA.DroneRotation, 0);
				break;
			case DronePosition.FixedB:
				Drone1Pos = FixedB.Drone1LocalPosition;
				Drone2Pos = FixedB.Drone2LocalPosition;
				Droid1.rotation = Quaternion.Euler(0,FixedB.DroneRotation,0);
				Droid2.rotation = Quaternion.Euler(0, -FixedB.DroneRotation, 0);
				break;
			case DronePosition.Rotate:
				StartCoroutine("MoveShips");
				Droid1.rotation = Quaternion.Euler(0,DefaultOffsetAngle,0);
				Droid2.rotation = Quaternion.Euler(0, -DefaultOffsetAngle, 0);
				DroneState = DronePosition.Rotate;
				break;
		}

		DroneState = position;
	}
	public void Add()
	{
		// The first Add shows Droid1 and the second shows Droid2; later calls change nothing.
		Collected = Mathf.Clamp(Collected+1, 0,2);
		if(Collected == 1)
			Droid1.gameObject.SetActive(true);
		if(Collected == 2)
			Droid2.gameObject.SetActive(true);
	}

	public void Remove()
	{
		// Hides the drones in reverse order; once the count is at zero, further calls change
		// nothing.
		Collected = Mathf.Clamp(Collected-1, 0,2);
		if(Collected == 0)
			Droid1.gameObject.SetActive(false);
		if(Collected == 1)
			Droid2.gameObject.SetActive(false);
	}

	IEnumerator MoveShips()
	{
		moving = true;
		// Runs until both drones are within 0.01 units of FixedB's local positions.
		while((Droid1.localPosition - FixedB.Drone1LocalPosition).magnitude >= 0.01f || (Droid2.localPosition - FixedB.Drone2LocalPosition).magnitude >= 0.01f)
		{
			Droid1.localPosition = Vector3.MoveTowards(Droid1.localPosition, FixedB.Drone1LocalPosition, Time.deltaTime*MoveSpeed);
			Droid2.localPosition = Vector3.MoveTowards(Droid2.localPosition, FixedB.Drone2LocalPosition, Time.deltaTime*MoveSpeed);
			yield return null;
		}
		moving = false;
	}

	public float GetOffsetAngle()
	{
		// Fixed layouts report their DroneRotation, and Rotate falls back to DefaultOffsetAngle,
		// matching the yaw that SetDronesPosition applies.
		switch(DroneState)
		{
			case DronePosition.FixedA:
			return FixedA.DroneRotation;
			case DronePosition.FixedB:
			return FixedB.DroneRotation;
		}
		return DefaultOffsetAngle;
	}

}
