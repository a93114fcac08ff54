/*
 * Spawns a curved beam toward the player each time a cooldown elapses. Update adds frame time
 * until Cooldown is reached. Shot then resets the timer, and Beam instantiates the prefab with its
 * start at this object, a randomized control point and the player's transform as its end.
 */
using UnityEngine;

public class EnergyBeam : MonoBehaviour
{
    public float Cooldown;
    public BeamFollow BeamPrefab;
    private float myTime = 0;
    private float cooldown = 0;

    void Start()
    {
        myTime = 0;
        cooldown = 0;
    }

    private void OnSpawned()
    {
        myTime = 0;
        cooldown = 0;
    }

    void Update()
    {
        if (cooldown < Cooldown)
        {
            cooldown += Time.deltaTime;
            // If Cooldown is reached while there is no player, the timer stays full, so a beam
            // fires on the first frame a player exists.
            return;
        }

        if (Manager.Instance.Player != null)
            Shot(Manager.Instance.Player.transform);
    }

    void Shot(Transform locked)
    {
        cooldown = 0;
        myTime = 0;
        Beam(transform.position, locked);
    }


    void Beam(Vector3 spawnPos, Transform target)
    {
        GameObject beam = Instantiate(BeamPrefab.gameObject, spawnPos, Quaternion.identity);
        BeamFollow follower = beam.GetComponent<BeamFollow>();
        follower.StartPoint = spawnPos;
        follower.ControlPoint = new Vector3(Random.Range(-5, 5), Random.Range(-1, 1), Random.Range(-10f, -5f));
        follower.EndPoint = target;
    }

    
}
