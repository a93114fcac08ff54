/*
 * Sets the AudioSource volume from the stored effects volume on load.
 */
using UnityEngine;

public class SFXAudioVolume : MonoBehaviour
{
    void Awake()
    {
        GetComponent<AudioSource>().volume = GameSettings.SFXAudio;
    }
}
