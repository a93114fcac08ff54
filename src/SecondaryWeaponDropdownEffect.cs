/*
 * Animates a UI marker from a target's screen position at spawn toward its current screen
 * position, shrinking and unrotating it, then fires the secondary weapon at the target.
 * StartEffect queues an effect. Update advances each effect over EffectSpeedTime seconds and
 * removes at most one effect per frame, invoking OnEffectDismissed if the target is gone or
 * OnEffectFinished before firing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SecondaryWeaponDropdownEffect : MonoBehaviour {

	private class DropdownEffect
	{
		public Transform Target;
		public GameObject EffectObj;

		public Vector3 EffectOrigPos;
		public float time;
	}

	public Canvas CanvasUnderWhichToSpawn;
	public GameObject EffectPrefab;
	public float StartingScaleEffect = 2;
	public float EndScaleEffect = 1;

	public float EffectSpeedTime = 1.2f;

	List<DropdownEffect> Effects = new List<DropdownEffect>();

	public UnityEvent OnEffectFinished;
	public UnityEvent OnEffectDismissed;

	SecondaryWeapon secWeapon;
	public void StartEffect(Transform target, SecondaryWeapon sweapon)
	{
		// Only the latest weapon is kept, and it is used for every queued effect.
		secWeapon = sweapon;
		DropdownEffect eff = new DropdownEffect();

		eff.Target = target;
		eff.EffectObj = Instantiate(EffectPrefab,CanvasUnderWhichToSpawn.transform,false);
		eff.EffectObj.transform.position = Camera.main.WorldToScreenPoint(target.position);
		eff.EffectOrigPos = eff.EffectObj.transform.position;
		eff.time = 0.0f;

		Effects.Add(eff);
	}

	void Update()
	{
		for(int i = 0; i< Effects.Count; i ++)
		{
			var eff = Effects[i];
			if(eff.time < 1.0)
			{
				if(eff.Target == null)
				{
					if(OnEffectDismissed != null)
						OnEffectDismissed.Invoke();
					
					Destroy(eff.EffectObj);
					Effects.RemoveAt(i);
					// Returns after removing so the loop does not walk the shifted list; the
					// effects after this one advance next frame.
					return;
				}
				Vector3 pos = Camera.main.WorldToScreenPoint(eff.Target.position);
		
				eff.EffectObj.transform.position = Vector3.Lerp(eff.EffectOrigPos, pos, eff.time);
				eff.EffectObj.transform.localScale = Vector3.one*Mathf.Lerp(StartingScaleEffect, EndScaleEffect, eff.time);

				eff.EffectObj.transform.rotation = Quaternion.Lerp(EffectPrefab.transform.rotation, Quaternion.identity, eff.time);
			}
			else
			{
				if(OnEffectFinished != null)
					OnEffectFinished.Invoke();

				secWeapon.Fire(eff.Target);
				Destroy(eff.EffectObj);
				Effects.RemoveAt(0);
				return;
			}

			// time runs from 0 to 1, so with EffectSpeedTime 1.2 an effect lasts 1.2 seconds.
			eff.time += Time.deltaTime/EffectSpeedTime;
		}
	}
}
