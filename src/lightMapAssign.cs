/*
 * Builds a row of tunnel pieces by cloning prefab at multiples of offset. It copies the prefab's
 * baked lightmap index and scale-offset onto each clone so the clones use the same lightmap data.
 */
using UnityEngine;

public class lightMapAssign : MonoBehaviour {

	public GameObject prefab;
	public	Vector3	offset;
	public	int	tunnelPieces = 5;

	// Use this for initialization
	void Start () {

		Renderer r = prefab.GetComponent<Renderer>();
		int index = r.lightmapIndex;
		Vector4 scale = r.lightmapScaleOffset;

		// Starts at 1, so tunnelPieces 5 creates 4 clones at 1 to 4 times offset, and none at
		// position 0.
		for (int i = 1; i < tunnelPieces; ++i)
		{
			GameObject piece = Instantiate (prefab, new Vector3(i * offset.x, i * offset.y, i * offset.z), Quaternion.identity);
			Renderer r2 = piece.GetComponent<Renderer>();
			r2.lightmapIndex = index;
			r2.lightmapScaleOffset = scale;
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
