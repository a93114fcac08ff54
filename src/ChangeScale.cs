/*
 * Sets a uniform local scale, e.g. Set(2) gives (2, 2, 2).
 */
using UnityEngine;

public class ChangeScale : MonoBehaviour
{
    public void Set(float scale)
    {
        transform.localScale = Vector3.one*scale;
    }
}
