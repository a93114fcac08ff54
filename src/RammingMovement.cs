/*
 * Turns toward the player, charges to where the player was, returns to the start, then raises
 * OnFinishedMovement. PlayRoutine records both positions once at the start, so the charge targets
 * that fixed point even if the player moves. Each phase advances a 0 to 1 parameter by frame time,
 * one phase after another.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class RammingMovement : MonoBehaviour
{
    public UnityEvent OnFinishedMovement;
    public bool PlayOnStart = true;
    public float RotateSpeed = 1;
    public float RamSpeed = 1;
    public float ReturnSpeed = 1;

    void Start()
    {
        if (PlayOnStart)
            Play();
    }

    public void Play()
    {
        StartCoroutine(PlayRoutine());
    }

    IEnumerator PlayRoutine()
    {
        GameObject player = Manager.Instance.Player;

        if (player)
        {
            // Rotate to direction between us and player

            Vector3 endpos = player.transform.position;
            Vector3 startpos = transform.position;
            // LookRotation of start minus end points the forward axis away from the player.
            Quaternion targetRotation = Quaternion.LookRotation(startpos - endpos);

            Quaternion startRot = transform.rotation;
            float v = 0;

            while (v <= 1)
            {
                transform.rotation = Quaternion.Slerp(startRot, targetRotation, v);
                v += Time.deltaTime * RotateSpeed;

                yield return null;
            }

            // Ram

            float distance = Vector3.Distance(startpos, endpos);
            // Dividing by the distance turns RamSpeed into units per second: RamSpeed 10 over
            // distance 20 adds 0.5 per second, so the charge takes two seconds. ReturnSpeed is
            // scaled the same way below.
            float speed = RamSpeed / distance;

            v = 0;

            while (v <= 1)
            {
                transform.position = Vector3.Lerp(startpos, endpos, v);
                v += Time.deltaTime * speed;

                yield return null;
            }

            // Return back

            v = 0;
            speed = ReturnSpeed / distance;

            while (v <= 1)
            {
                transform.position = Vector3.Lerp(endpos, startpos, v);
                v += Time.deltaTime * speed;

                yield return null;
            }

            if (OnFinishedMovement != null)
                OnFinishedMovement.Invoke();
        }
        
    }



}
