using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Muzzle : MonoBehaviour
{
	public float seconds;
	public GameObject Child;
	public WeaponSystem system;

	private bool Blinking;

	/// <summary>
	/// A blink already running is not restarted; an inactive object does not blink.
	/// </summary>
	public void Blink()
	{
		if (!Blinking)
		{
			if (gameObject.activeInHierarchy)
			{
				Blinking = true;
				StartCoroutine("BlinkMethod");
			}
		}
	}

	IEnumerator BlinkMethod()
	{
		Child.SetActive(true);
		yield return new WaitForSeconds(seconds);
		Child.SetActive(false);
		Blinking = false;
	}
}
