using UnityEngine;

public class FrameLimiterB : MonoBehaviour
{
    /// <summary>
    /// Quarters the current size, truncating: 1366x768 becomes 341x192; each run divides again.
    /// </summary>
    private void Start()
    {
        // Set the desired frame rate to display the game at.
        Application.targetFrameRate = 60;

        // Set the desired resolution scale to your liking.
        Screen.SetResolution(Screen.width / 4, Screen.height / 4, true);
    }

    private void Update()
    {
        // No need to do anything here, since we handle the frame rate and resolution in the Start function.
    }
}
