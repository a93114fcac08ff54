/*
 * Gives the attached Rigidbody a random spin, scaled by tumble, at start.
 */
using System;
using UnityEngine;

public class RandomRotator : MonoBehaviour
{
    public float tumble;

    void Start()
    {
        GetComponent<Rigidbody>().angularVelocity = UnityEngine.Random.insideUnitSphere * tumble;
    }
}
