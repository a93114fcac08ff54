/*
 * Base for the player and drone weapons: callers invoke OnPress while fire is held, and it calls
 * Shot at most once per FireRate seconds, or on every call when FireRate is 0.
 */
using UnityEngine;
using UnityEngine.Events;

public class Weapon : MonoBehaviour
{

    protected int maxUpgradeLevel;
    public float FireRate = 0.1f;
    private int upgradeLevel;

    public int UpgradeLevel
    {
        get => upgradeLevel;
        set
        {
            // The setter runs OnUpgradeChanged, so subclasses must set maxUpgradeLevel before the
            // first assignment.
            upgradeLevel = Mathf.Clamp(value, 0, maxUpgradeLevel);
            OnUpgradeChanged();
        }
    }

    virtual public void OnUpgradeChanged()
    {
    }

    private float NewFireTime;
    private bool Released;
    public void OnPress()
    {
        if (FireRate == 0)
        {
            Shot();
            return;
        }

        if (Time.time >= NewFireTime)
        {
            Released = false;
            NewFireTime = Time.time + FireRate;
            Shot();
        }
        else if(!Released)
        {
            Released = true;
            OnRelease();
        }
    }

    public bool IsMaxed()
    {
        return upgradeLevel == maxUpgradeLevel;
    }

    virtual public void Shot()
    {
    }

    virtual public void OnRelease()
    {
    }

    virtual public void Disable()
    {
    }
}
