/*
 * Runs a list of timed events measured from Start, with paused time excluded. Each due event whose
 * Execute is set and whose Level is at most the saved DifficultyState starts a coroutine. That
 * coroutine raises OnStarted and spawns the event's prefabs one by one with a delay. When an event
 * has OnWholeWaveDestroyed, each spawned IDamagable joins a new AttackWave that raises it once all
 * are destroyed after spawning ends. StopEvent halts a named event's spawning, and Pause and
 * Resume freeze the clock.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Timeline : MonoBehaviour {

    [System.Serializable]
    public class TimelineEvent
    {
        public string Name;
        public float StartAt;
        public string ObjectsParentTag;
        public GameObject[] ObjectsToSpawn;
        public float ObjectsSpawnDelay;
        public UnityEngine.Events.UnityEvent OnStarted;
        public UnityEngine.Events.UnityEvent OnWholeWaveDestroyed;
        public AttackWave AttackWaveReference;
        public float DestroyObjectsAfter = 10;

        /// <summary>
        /// Checked before each spawn and set by StopEvent.
        /// </summary>
        public bool Stopped;

        public bool Execute;
        /// <summary>
        /// An event runs only when Level is at most DifficultyState, so Level 2 is skipped on
        /// difficulty 1.
        /// </summary>
        public int Level;
    }

    public List<TimelineEvent> Events;
    public float myTime
    {
        get; private set;
    }
    /// <summary>
    /// Only the event at this index is checked each frame, so an event listed after one with a
    /// later StartAt waits for that one.
    /// </summary>
    public int currentEvent { get; private set; }

    public int NumberOfEnemiesToBeSpawned { get; private set; }
    
    private float pauseTime = 0;
    private bool paused;


    // Use this for initialization
    void Start () {

        pauseTime = 0;
        myTime = Time.time;
        currentEvent = 0;
     }

    /// <summary>
    /// Counts the prefabs of every event that would run at the current difficulty, regardless of
    /// time or stopped state. It also stores the count in NumberOfEnemiesToBeSpawned.
    /// </summary>
    public int NumberOfStructuresToBeDestroyed() {

        NumberOfEnemiesToBeSpawned = 0;
        for (int i = 0; i < Events.Count; i++)
        {
            if (Events[i].Execute && Events[i].Level <= GameSettings.DifficultyState)
            {
                NumberOfEnemiesToBeSpawned += Events[i].ObjectsToSpawn.Length;
            }
        }
        return NumberOfEnemiesToBeSpawned;
    }

    // Update is called once per frame
    void Update () {


        if (paused)
        {
            // Pause time shifts the schedule: started at 5s and paused for 3s, an event with
            // StartAt 10 fires at 18s.
            pauseTime += Time.deltaTime;
            return;
        }

        if (Events == null)
            return;



        // At most one event starts per frame, so events due together start on successive frames.
        if (currentEvent < Events.Count && (Time.time - (myTime + pauseTime) >= Events[currentEvent].StartAt))
        {
            if (Events[currentEvent].Execute && Events[currentEvent].Level <= GameSettings.DifficultyState)
            {
                // StartCoroutine runs EventCall up to its first yield right away, so it reads
                // Events[currentEvent] before the increment below.
                StartCoroutine(EventCall());
            }
                
            currentEvent++;
        }
    }

    IEnumerator EventCall()
    {
        TimelineEvent myEvent = Events[currentEvent];

        // Listeners set in the inspector and those added at runtime are both invoked.
        if (myEvent.OnStarted != null)
        {
            myEvent.OnStarted.Invoke();
        }

        if(myEvent.OnWholeWaveDestroyed != null)
        {
            // A fresh AttackWave is created on every run of the event.
            myEvent.AttackWaveReference = new AttackWave();
            myEvent.AttackWaveReference.OnWholeWaveCleared = myEvent.OnWholeWaveDestroyed;
        }

        GameObject ObjectsParent = null;
        if (!string.IsNullOrEmpty(myEvent.ObjectsParentTag)) {
            // When a tagged parent is found, spawned objects are parented to it and placed at its
            // local origin.
            ObjectsParent = GameObject.FindGameObjectWithTag(myEvent.ObjectsParentTag);
        }

        for (int i = 0; i < myEvent.ObjectsToSpawn.Length; i++)
        {
            if (myEvent.Stopped)
            {
                //event with objects was stopped
                break;
            }

            // Spawned at the world origin and moved only if a parent was found.
            GameObject go = Instantiate(myEvent.ObjectsToSpawn[i], Vector3.zero, Quaternion.identity);
            Transform trans = go.transform;

            if(ObjectsParent != null)
            {
                trans.transform.parent = ObjectsParent.transform;
                trans.transform.localPosition = Vector3.zero;
            }

            if (myEvent.OnWholeWaveDestroyed != null) {

                // Searches the instance and its children; only the first IDamagable found is
                // tracked.
                IDamagable damagable = trans.GetComponentInChildren<IDamagable>();
                if (damagable != null) {
                    myEvent.AttackWaveReference.AddStructure(damagable);
                }
            }
            
            // Waits after every spawn, including the last, before SpawnEnded runs.
            yield return new WaitForSeconds(myEvent.ObjectsSpawnDelay);
        }

        // Also runs when the loop stopped early, so a stopped wave counts only what actually
        // spawned.
        if(myEvent.AttackWaveReference != null)
            myEvent.AttackWaveReference.SpawnEnded();
    }

    public void StopEvent (string EventName)
    {

        for (int i = 0; i < Events.Count; i++)
        {
            if (Events [i].Name == EventName)
            {
                Events [i].Stopped = true;
                return;
            }
        }

        // Reached only when no event matches. When names repeat, only the first match is stopped.
        Debug.LogError ("There is no event with the name: " + EventName);

    }

    public void Pause()
    {
        paused = true;
    }

    public void Resume()
    {
        paused = false;
    }

    public void OnFinishedSector() {
        Manager.Instance.OnFinishedSectorPhase1();
    }

}
