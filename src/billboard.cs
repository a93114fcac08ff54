using UnityEngine;

public class billboard : MonoBehaviour
{
    public Camera MainCamera;
    
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
      
        // Copies the camera's orientation, not its position, so all billboards stay parallel.
        transform.LookAt(transform.position + MainCamera.transform.rotation * Vector3.back, MainCamera.transform.rotation * Vector3.up);
    }
}
