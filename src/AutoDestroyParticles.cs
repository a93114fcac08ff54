/*
 * Destroys its game object once the attached particle system's duration has passed.
 */
using UnityEngine;

public class AutoDestroyParticles : MonoBehaviour
{
    private void Start()
    {
        Destroy(gameObject, GetComponent<ParticleSystem>().duration);
    }
}
