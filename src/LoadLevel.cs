using UnityEngine.SceneManagement;
using UnityEngine;

public class LoadLevel : MonoBehaviour {

	// Use this for initialization
	void start () {
        SceneManager.LoadScene("scene_01");
    }

}
