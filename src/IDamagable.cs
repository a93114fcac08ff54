using UnityEngine.Events;

/// <summary>
/// Anything that takes damage: structures and the player's shield.
/// </summary>
public interface IDamagable
{
    void ApplyDamage(float amount);

    UnityEvent OnDestroyedByDamage { get; set; }
}
