/*
 * Scrolls the main and bump textures vertically together, using an offset that grows with elapsed
 * game time.
 */
using UnityEngine;

public class ScrollTexture : MonoBehaviour
{
    public float scrollSpeed = 0.5f;
    public Renderer rend;

    void Start()
    {
        rend = GetComponent<Renderer>();
    }

    void Update()
    {
        float offset = Time.time * scrollSpeed;
        rend.material.SetTextureOffset("_MainTex", new Vector2(0, offset));
        rend.material.SetTextureOffset("_BumpMap", new Vector2(0, offset));
    }
}
