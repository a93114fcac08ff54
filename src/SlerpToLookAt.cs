using UnityEngine;

public class SlerpToLookAt : MonoBehaviour {

    public Transform Target;
    public float RotationSpeed;

    private Quaternion _lookRotation;
    private Vector3 _direction;

    /// <summary>
    /// If the target and this object share a position, the direction is zero and LookRotation has
    /// no direction to face.
    /// </summary>
    void Update()
    {
        //find the vector pointing from our position to the target
        _direction = (Target.position - transform.position).normalized;

        //create the rotation we need to be in to look at the target
        _lookRotation = Quaternion.LookRotation(_direction);

        //rotate us over time according to speed until we are in the required rotation
        transform.rotation = Quaternion.Slerp(transform.rotation, _lookRotation, Time.deltaTime * RotationSpeed);
    }
}
