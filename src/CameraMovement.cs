using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public Boundary CamMovementLimit;
    public float CamSpeed;
    Rigidbody rigid;
    // Start is called before the first frame update
    void Start()
    {
        rigid = gameObject.GetComponent<Rigidbody>();
    }

    //Update is called at a set interval.Used for Physics calculations.
    void FixedUpdate()
    {
        float moveHorizontal = Input.GetAxis("Horizontal");
        // The constant 50 on Y is cancelled by the position override below.
        Vector3 camMovement = new Vector3(moveHorizontal, 50, 0);

        // The velocity is scaled by deltaTime, so CamSpeed must be large.
        rigid.velocity = camMovement * CamSpeed * Time.deltaTime;

        // Y and Z are pinned to 12 and 0; only X moves, clamped to the boundary.
        rigid.position = new Vector3
            (
            Mathf.Clamp(transform.position.x, CamMovementLimit.xMin, CamMovementLimit.xMax),
            12,
            0
            );
    }
}
