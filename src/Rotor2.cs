using UnityEngine;

public class Rotor2 : MonoBehaviour
{
    public float rot_speed_x;

    public float rot_speed_y;

    public float rot_speed_z;

    // Start is called before the first frame update
    void Start()
    {

    }

    void FixedUpdate()
    {
        // Only rot_speed_x is used, as a rotation about the local up axis.
        transform.RotateAroundLocal(transform.up, Time.fixedDeltaTime * rot_speed_x);
    }
}
