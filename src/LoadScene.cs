/*
 * Loads the scene with the given build index via SceneManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
    public void Load(int id)
    {
        SceneManager.LoadScene(id);
    }
}
