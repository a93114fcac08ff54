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
	/// A blink already running is not restarted; an inactive object never starts the coroutine and
	/// stays marked as blinking.
	/// </summary>
	public void Blink()
	{
		if (!Blinking)
		{
			Blinking = true;
			if (gameObject.activeInHierarchy)
				StartCoroutine("BlinkMethod");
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
