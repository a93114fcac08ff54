/*
 * Turns the object in FixedUpdate toward a horizontal look direction derived from the player, by
 * at most MaxDeegresPerSecond. It turns only while that direction is within MaxRot degrees of the
 * base rotation, which follows MyParent when set. With AlwaysTryToFaceThePlayer set, it also turns
 * while the turret itself is still within MaxRot.
 */
using UnityEngine;
using PathologicalGames;

public class Turret : MonoBehaviour
{
    public bool InvertLook = false;
    public float MaxRot = 45;
    public float MaxDeegresPerSecond = 1;
    public bool AlwaysTryToFaceThePlayer = true;
    public Transform MyParent;

    Quaternion TargetRot;
    Quaternion BaseRotation;

    GameObject Player;
    int Invert = 0;

    void Start()
    {
        TargetRot = transform.rotation;
        BaseRotation = transform.rotation;

        Player = Manager.Instance.Player;

        // With InvertLook false the direction is negated, so the look rotation points away from
        // the player; true points it at the player.
        Invert = InvertLook ? 1 : -1;
    }

    void FixedUpdate()
    {
        if (Player)
        {
            Vector3 dir = (Player.transform.position - transform.position);
            dir.y = 0;
            dir.Normalize();

            dir *= Invert;

            if(MyParent != null)
            {
                BaseRotation = MyParent.transform.rotation;
            }

            Quaternion lookAtRot = Quaternion.LookRotation(dir, Vector3.up);

            float angleToParent = Quaternion.Angle(lookAtRot, BaseRotation);
            float angleToItself = Quaternion.Angle(transform.rotation, BaseRotation);

            if (((angleToParent <= MaxRot) || 
                ((angleToItself) <= MaxRot && AlwaysTryToFaceThePlayer)))
            {
                TargetRot = lookAtRot;

                transform.rotation = Quaternion.RotateTowards(transform.rotation, TargetRot, MaxDeegresPerSecond * Time.deltaTime);
            }
        }
    }
}
