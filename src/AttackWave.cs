/*
 * Counts destroyed structures in one spawned wave. It raises OnWholeWaveCleared once, but only
 * after SpawnEnded has been called and every structure registered before then has reported
 * destruction through its OnDestroyedByDamage event.
 */
using System.Collections.Generic;

public class AttackWave {

    public bool WholeWaveDestroyed { get; private set; }

    public UnityEngine.Events.UnityEvent OnWholeWaveCleared;

    private List<IDamagable> Structures = new List<IDamagable>();
    public int DestroyedStructures { get; private set; }

    private bool WaveSpawningEnded = false;

    void OnStructureDestroyed()
    {
        DestroyedStructures++;
        CheckWave();
        
    }

    void CheckWave()
    {
        if (!WholeWaveDestroyed && WaveSpawningEnded)
        {
            // Equality, not >=. The check runs on every destruction, so the wave clears when the
            // counts first match. For example, with 3 structures the third destruction gives 3 ==
            // 3.
            if (DestroyedStructures == Structures.Count)
            {
                if(OnWholeWaveCleared != null)
                    OnWholeWaveCleared.Invoke();

                // Set after invoking, so the outer check stops a second invoke.
                WholeWaveDestroyed = true;
            }
        }
    }

    public void AddStructure(IDamagable structure)
    {
        structure.OnDestroyedByDamage.AddListener(OnStructureDestroyed);

        if (!WaveSpawningEnded)
            Structures.Add(structure);
    }

    public void SpawnEnded()
    {
        WaveSpawningEnded = true;
        CheckWave();
    }

}
