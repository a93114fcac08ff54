/*
 * Sways the object on X along a sine wave and on Z along a cosine wave while banking it about Z,
 * for a set time, then raises OnFinishedMovement. Global selects world or local position and
 * rotation. Starting values are captured once, and each frame's position is rebuilt from them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class SinosuidalMovement : MonoBehaviour
{
    public UnityEvent OnFinishedMovement;
    public bool Global = true;
    public bool PlayOnStart = true;
    public int PlayOnStartTimes = 1;

    public float FrequencyX = 1;
    public float AmplitudeX = 1;
    public float FrequencyZ = 1;
    public float AmplitudeZ = 1;

    public float RotateSpeed = 1;
    public float RotateMaxAt = 0.5f;

    void Start()
    {
        if (PlayOnStart)
            Play(PlayOnStartTimes);
    }

    public void Play(int howManyTimes)
    {
        StartCoroutine(PlayRoutine(howManyTimes));
    }

    IEnumerator PlayRoutine(int howManyTimes)
    {
        // The count is doubled and treated as seconds, so Play(1) runs for two seconds.
        howManyTimes *= 2;

        Vector3 pos = transform.position;
        Vector3 startPos = transform.position;
        Vector3 origRot = transform.eulerAngles;

        if (!Global)
        {
            pos = transform.localPosition;
            startPos = transform.localPosition;
            origRot = transform.localEulerAngles;
        }

        float t = 0;

        while(t < howManyTimes)
        {
            // The phase comes from Time.time rather than from the routine's start, so the motion
            // begins wherever the wave is at that moment.
            float sinTime = Mathf.Sin(Time.time * Mathf.PI * FrequencyX);

            // The Z angle accumulates each frame rather than being set, adding the sine value
            // times AmplitudeX and RotateSpeed divided by RotateMaxAt.
            origRot.z += (sinTime / RotateMaxAt * AmplitudeX * RotateSpeed);

            pos.x = startPos.x + sinTime * AmplitudeX;
            // Subtracting AmplitudeZ keeps z at or behind the start: cosine 1 gives startPos.z,
            // and cosine -1 gives startPos.z minus twice AmplitudeZ.
            pos.z = startPos.z + Mathf.Cos(Time.time * Mathf.PI * FrequencyZ) * AmplitudeZ - AmplitudeZ;

            if (Global)
            {
                transform.position = pos;
                transform.eulerAngles = origRot;
            }
            else
            {
                transform.localPosition = pos;
                transform.localEulerAngles = origRot;
            }

            t += Time.deltaTime;
            yield return null;
        }

        if (OnFinishedMovement != null)
            OnFinishedMovement.Invoke();
    }
}
