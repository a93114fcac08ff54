using UnityEngine.SceneManagement;
using UnityEngine;

public class LoadLevel : MonoBehaviour {

	// Use this for initialization
	void Start () {
        SceneManager.LoadScene("scene_01");
    }

}
