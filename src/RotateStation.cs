using UnityEngine;

public class RotateStation : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Turns 10 degrees per second around local Z, slowed with the time scale.
        transform.Rotate(0, 0, 10 * Time.deltaTime);
    }
}
