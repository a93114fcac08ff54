/*
 * Counts Add and Substract calls and invokes OnActivation each time the running count lands
 * exactly on ToReach, whether counting up or down.
 */
using UnityEngine;
using UnityEngine.Events;

public class EventActivator : MonoBehaviour
{

    public UnityEvent OnActivation;
    public int ToReach = 3;

    private int current;


    public void Add()
    {
        current++;
        Check();
    }

    public void Substract()
    {
        current--;
        Check();
    }

    private void Check()
    {
        if (current == ToReach && OnActivation != null)
        {
            OnActivation.Invoke();
        }
    }
}
