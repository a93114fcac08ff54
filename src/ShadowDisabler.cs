/*
 * At Start, turns off shadows on this object's Light when the Shadows setting is off; a Light
 * component must be present.
 */
using UnityEngine;

public class ShadowDisabler : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (!GameSettings.Shadows)
        {
            GetComponent<Light>().shadows = LightShadows.None;
        }

	}
	

}
