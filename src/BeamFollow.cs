/*
 * Flies this object from StartPoint to a target Transform over Speed seconds along a straight path
 * bowed by a sine offset, then damages the target and spawns a pooled hit effect. StartPoint,
 * ControlPoint and EndPoint must be set before Start runs, because the coroutine reads them on its
 * first frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BeamFollow : MonoBehaviour {
    public Vector3 StartPoint { get; set; }
    public Vector3 ControlPoint { get; set; }
    public Transform EndPoint { get; set; }

    public GameObject SpawnOnHit;

    public float Speed = 10.0f;
    public float Damage = 20.0f;

    IEnumerator Start()
    {
        float startTime = Time.time;
		Vector3 endPoint = EndPoint.position;
        int posNeg = (Random.value > 0.5f) ? -1 : 1;

        while (Time.time < startTime + Speed)
        {
            Vector3 curPos = Vector3.Lerp(StartPoint, endPoint, (Time.time - startTime) / Speed);
            // The offset is ControlPoint scaled by sin(t·π), with t clamped to 0..1, so it is zero
            // at both ends and full at t = 0.5. The x and y parts take the random sign, but z does
            // not.
            curPos.x += ControlPoint.x * Mathf.Sin(Mathf.Clamp01((Time.time - startTime) / Speed) * Mathf.PI) * posNeg;
            curPos.y += ControlPoint.y * Mathf.Sin(Mathf.Clamp01((Time.time - startTime) / Speed) * Mathf.PI) * posNeg;
            curPos.z += ControlPoint.z * Mathf.Sin(Mathf.Clamp01((Time.time - startTime) / Speed) * Mathf.PI);
            // Follows a moving target from the next frame on; if the target is destroyed, its last
            // position is kept.
            if (EndPoint)
            {
                endPoint = EndPoint.position;
            }
            transform.position = curPos;

            yield return null;
        }

        if(EndPoint != null)
        {
            IDamagable dmg = EndPoint.GetComponent<IDamagable>();
            if(dmg != null)
            {
                dmg.ApplyDamage(Damage);
            }

            if (SpawnOnHit)
            {
                PathologicalGames.PoolManager.Pools["Explosions"].Spawn(SpawnOnHit.transform, transform.position, Quaternion.identity);
            }
        }
    }
}
