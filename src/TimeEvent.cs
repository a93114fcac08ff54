using UnityEngine;
using UnityEngine.Events;

public class TimeEvent : MonoBehaviour
{
    public UnityEvent EventWhenTimePasses;
    public float TimePassed = 10;

    // Start is called before the first frame update
    void Start()
    {
        // Runs once after TimePassed seconds of scaled time, so slow motion delays it.
        Invoke("InvokeTimeEvent", TimePassed);
    }

    void InvokeTimeEvent()
    {
        if (EventWhenTimePasses != null) EventWhenTimePasses.Invoke();
    }
}
