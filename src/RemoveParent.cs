/*
 * Detaches a given GameObject from its parent so it becomes a root object in the scene.
 */
using UnityEngine;

public class RemoveParent : MonoBehaviour {

	public void RemoveParentFromObj (GameObject obj)
    {
        obj.transform.parent = null;
    }

}
