/// <summary>
/// Serializable plain holder of four float fields, with no behavior of its own.
/// </summary>
[System.Serializable]
public class DimensionDummy
{
    public float x;
    public float y;
    public float w;
    public float h;
}
