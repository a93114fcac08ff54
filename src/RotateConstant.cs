/*
 * Spins the object about RotateAxis at Speed degrees per second.
 */
using UnityEngine;

public class RotateConstant : MonoBehaviour
{
    public Vector3 RotateAxis = Vector3.up;
    public float Speed = 2;

    void Update()
    {
        transform.Rotate(RotateAxis, Speed * Time.deltaTime);
    }
}
