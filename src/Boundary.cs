/// <summary>
/// Movement limits on the X and Z axes.
/// </summary>
[System.Serializable]
public class Boundary
{
    public float xMin;
    public float xMax;
    public float zMin;
    public float zMax;
}
