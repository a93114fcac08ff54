/*
 * Turns this object each frame toward the main camera, using world down as the up hint.
 */
using UnityEngine;

public class BillboardNew : MonoBehaviour
{
    void Update()
    {
        transform.LookAt(Camera.main.transform.position, -Vector3.up);
    }
}
