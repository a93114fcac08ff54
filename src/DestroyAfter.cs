/*
 * After DestroyAfterSeconds from start, spawns an optional effect at this position, invokes
 * OnDestroyEvent, then destroys its own game object.
 */
using UnityEngine;
using UnityEngine.Events;

public class DestroyAfter : MonoBehaviour
{
    public GameObject ExplosionEffectWhenDestroyed;
    public float DestroyAfterSeconds = 1f;

    public UnityEvent OnDestroyEvent;

    void Start()
    {
        // Invoke finds the method by name, so renaming ToDestroy breaks it.
        Invoke("ToDestroy", DestroyAfterSeconds);
    }

    void ToDestroy()
    {
        if (ExplosionEffectWhenDestroyed)
        {
            Instantiate(ExplosionEffectWhenDestroyed, transform.position, Quaternion.identity);
        }
        OnDestroyEvent.Invoke();
        Destroy(gameObject);
    }
}
