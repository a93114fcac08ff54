/*
 * Runs a warn, fire and cooldown cycle for a raycast laser. Shot() restarts Manage, which calls
 * the two-argument Shot every frame: first for WarnTime with the warning width, then for ShotTime
 * with the firing width, raising an event at each phase change. The raycast tracks which transform
 * it hits. Damage per frame comes from the time spent on that same target, clamped between
 * MinDamage and MaxDamage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using PathologicalGames;

public class Laser : EnemyWeaponBase
{
    public float WarnTime = 2;
    public float ShotTime = 5;
    public float CooldownTime = 10;
    public float LineWidthWarning;
    public float LineWidthShot;
    public float Distance;
    public float MinDamage;
    public float MaxDamage;
    public float Factor;
    public LayerMask AffectedLayers;
    public Transform SpawnPoint;
    public UnityEvent OnWarnActivated;
    public UnityEvent OnLaserActivated;
    public UnityEvent OnLaserDeActivated;

    private float myTime = 0;
    private Transform DamageAppliedTo;
    float CurrentDamage = 0;


    void Start()
    {
        MinDamage = DifficultyFactor.CalculateDamage(MinDamage);
        MaxDamage = DifficultyFactor.CalculateDamage(MaxDamage);

        OnRelease();

        if (ShotAtStart)
            Shot();
    }
    
    public override void Shot()
    {
        StopAllCoroutines();
        StartCoroutine("Manage");
    }

    IEnumerator Manage()
    {
        float t = 0;

        if (OnWarnActivated != null)
            OnWarnActivated.Invoke();

        while (t < WarnTime)
        {
            Shot(true, LineWidthWarning);
            t += Time.deltaTime;

            yield return null;
        }

        t = 0;

        if (OnLaserActivated != null)
            OnLaserActivated.Invoke();

        while (t < ShotTime)
        {
            Shot(false, LineWidthShot);
            t += Time.deltaTime;

            yield return null;
        }

        if (OnLaserDeActivated != null)
            OnLaserDeActivated.Invoke();

        OnRelease();

        yield return new WaitForSeconds(CooldownTime);

        if (Loop)
            StartCoroutine("Manage");
    }


    public void Shot(bool warningShot, float width)
    {
        if (!enabled)
            return;

        RaycastHit hit;

        Vector3 start = SpawnPoint.position;
        Vector3 end = SpawnPoint.forward.normalized * Distance;


        if (Physics.Raycast(start, SpawnPoint.forward, out hit, Distance, AffectedLayers))
        {
            end = SpawnPoint.forward.normalized * hit.distance;

            // Hitting a different target resets the accumulator to MinDamage / Factor; with
            // MinDamage 2 and Factor 4 it starts at 0.5.
            if (DamageAppliedTo == null || DamageAppliedTo != hit.transform)
            {
                myTime = MinDamage / Factor;
                DamageAppliedTo = hit.transform;
            }

            myTime += Time.deltaTime;

            // With myTime 3, Factor 4 and deltaTime 0.02 this gives 0.24, which the clamp then
            // raises to MinDamage whenever MinDamage is larger.
            CurrentDamage = myTime * Factor * Time.deltaTime;
            CurrentDamage = Mathf.Clamp(CurrentDamage, MinDamage, MaxDamage);
        }
        else
        {
            // A missed raycast forgets the target, so the next hit starts again from the minimum.
            DamageAppliedTo = null;
            myTime = MinDamage/Factor;
        }

        // Warning passes only aim and track the target. Damage goes through IDamagable on the hit
        // transform, and nothing happens if it has none.
        if(!warningShot && DamageAppliedTo != null)
        {
            IDamagable damagable = DamageAppliedTo.GetComponent<IDamagable>();

            if(damagable != null)
            {
                damagable.ApplyDamage(CurrentDamage);
            }
        }
    }

    public void OnRelease()
    {
        myTime = MinDamage / Factor;
    }
}
