// Replacement for the scene loader asset's bl_SceneLoaderUtils: GetLoader hands out a loader whose
// LoadLevel loads the scene by name, with no loading screen.
using UnityEngine.SceneManagement;

public static class bl_SceneLoaderUtils
{
    public static bl_SceneLoader GetLoader { get { return new bl_SceneLoader(); } }
}

public class bl_SceneLoader
{
    public void LoadLevel(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
