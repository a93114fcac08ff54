using UnityEngine;

public class FrameLimiter : MonoBehaviour
{
    /// <summary>
    /// Halves the current size with integer division, so 1920x1080 becomes 960x540.
    /// </summary>
    private void Start()
    {
        // Set the desired resolution scale to your liking.
        Screen.SetResolution(Screen.width / 2, Screen.height / 2, true);
    }

    private void Update()
    {
        // No need to do anything here, since we handle the scaling in the Start function.
    }
}
