/*
 * Sets the attached audio source's volume from the music setting on wake.
 */
using UnityEngine;

public class BackgroundAudioVolume : MonoBehaviour
{
    void Awake()
    {
        GetComponent<AudioSource>().volume = GameSettings.MusicAudio;
    }
}
