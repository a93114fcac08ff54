/*
 * Player shield and damage receiver. Start loads the stats of the profile's ShieldUpgrade level.
 * ApplyDamage drains ShieldHealth and delays regeneration, and Update regenerates once that delay
 * has passed. At 0 health the shield goes offline and the player becomes Vulnerable, and the next
 * hit triggers game over through Manager. The UI fill and UnityEvents follow each change.
 */
using UnityEngine;

public class Shield : MonoBehaviour, IDamagable {

    [System.Serializable]
    public class Upgrade
    {
        
        /// <summary>
        /// Default stats for one upgrade level. Upgrades is indexed by the profile's ShieldUpgrade,
        /// so it needs an entry for every level a profile can hold.
        /// </summary>
        public int MaxShieldHealth = 100;
        public float StopRegenWhenShootedFor = 2f;
        public float RegenSpeed = 5f;
        public float NoShieldRegenPenalty = 10f;
    }

    public float ShieldHealth { get; private set; }
	public bool Vulnerable {get; private set;}

    public UnityEngine.Events.UnityEvent OnShieldOffline;
    public UnityEngine.Events.UnityEvent OnShieldOnline;
    public UnityEngine.Events.UnityEvent OnDamaged;

    public Upgrade[] Upgrades;
    public ShieldUI ShieldUIScript;

    public GameObject ExplosionEffect;

    private float myTime;
    private float regenTime;

    private bool Destroyed = false;

    private int MaxShieldHealth;
    private float StopRegenWhenShootedFor;
    private float RegenSpeed;
    private float NoShieldRegenPenalty;

    void Start () {

        int index = GameSettings.GetCurrentActiveProfile().ShieldUpgrade;
        MaxShieldHealth = Upgrades[index].MaxShieldHealth;
        StopRegenWhenShootedFor = Upgrades[index].StopRegenWhenShootedFor;
        RegenSpeed = Upgrades[index].RegenSpeed;
        NoShieldRegenPenalty = Upgrades[index].NoShieldRegenPenalty;
        ShieldHealth = MaxShieldHealth;

        Debug.Log("Starting player health: "+ShieldHealth);
	}
	
	public void ApplyDamage(float amount)
    {
        if (Destroyed)
            return;

        // Set for every hit that is not ignored, including the fatal one.
        Manager.Instance.TookDamage = true;

		if(Vulnerable)
		{
			Destroy();
			Destroyed = true;
		}
		else
		{

			if (ShieldHealth > 0)
			{
				// Clamped to the range 0 to MaxShieldHealth, so a negative amount heals only up to
				// the maximum.
				ShieldHealth = Mathf.Clamp (ShieldHealth - amount, 0, MaxShieldHealth);
                // Each hit pushes regeneration back. A hit at time 10 with StopRegenWhenShootedFor
                // 2 lets regeneration resume after time 12.
                regenTime = Time.time + StopRegenWhenShootedFor;

                if (OnDamaged != null)
                    OnDamaged.Invoke();

                if (ShieldHealth <= 0)
				{
					Vulnerable = true;
                    // Replaces the hit delay with NoShieldRegenPenalty, so a broken shield waits
                    // that long before recovering.
                    regenTime = Time.time + NoShieldRegenPenalty;

                    if (OnShieldOffline != null)
                        OnShieldOffline.Invoke();
				}

                // ShieldHealth is a float, so the division yields a 0-to-1 fill rather than an
                // integer.
                ShieldUIScript.SetFillAmount(ShieldHealth / MaxShieldHealth);
            }
        }
    }

    // Update is called once per frame
    void Update () {

        if (ShieldHealth < MaxShieldHealth && (Time.time > regenTime))
        {
            if (Vulnerable)
            {
                // The shield comes back online as soon as regeneration starts, even from 0 health.
                // From then on, hits drain the shield again instead of ending the game.
                Vulnerable = false;

                if (OnShieldOnline != null)
                    OnShieldOnline.Invoke();
            }

            ShieldHealth += Time.deltaTime * RegenSpeed;
            ShieldUIScript.SetFillAmount(ShieldHealth / MaxShieldHealth);
        }
    }

    void Destroy()
    {

        if (ExplosionEffect)
        {
            Instantiate(ExplosionEffect, transform.position, Quaternion.identity);
        }

        // Game over is handed to Manager; this object is not destroyed here.
        Manager.Instance.OnGameOver();
    }

    public UnityEngine.Events.UnityEvent OnDestroyedByDamage { get; set; }
}
