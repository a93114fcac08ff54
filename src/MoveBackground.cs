/*
 * Scrolls the object along negative z by scroll each physics step and shifts it opposite to
 * horizontal input.
 */
using UnityEngine;

public class MoveBackground : MonoBehaviour
{
    public float sideSpeed;
    public float scroll;

    void FixedUpdate()
    {
        float moveHorizontal = Input.GetAxis("Horizontal");
        Vector3 movement = new Vector3(moveHorizontal * -sideSpeed, 0.0f, -scroll);

        transform.Translate(movement);
    }
}
