/*
 * On Awake, picks one random width in streakWidthRange. It applies that width to both ends of the
 * LineRenderer and, for a spot light, derives the spot angle from it so the two match.
 */
using UnityEngine;

public class RandomizeLightStreak : MonoBehaviour {

	public Vector2 streakWidthRange = new Vector2(2.0f, 2.0f);

	void Awake () {
 		LineRenderer lineRenderer = GetComponent<LineRenderer>();
		Light light = GetComponent<Light>();
 		float randomWidth = Random.Range(streakWidthRange.x, streakWidthRange.y);
 		
		// Width the line renderer
		if(lineRenderer != null)
		{
			lineRenderer.startWidth = randomWidth;
			lineRenderer.endWidth = randomWidth;
		}

		// Make spot light match streak width
		if(light != null && light.type == LightType.Spot)
		{
			// The angle is three times the width, so a width of 2 gives a 6-degree spot.
			light.spotAngle = randomWidth * 3.0f;
		}

 	}
}
