/// <summary>
/// Ground surface kinds: dirt, grass, wood, gravel, snow and desert.
/// </summary>
public enum SURFACE_ENUM
{
    DIRT,
    GRASS,
    WOOD,
    GRAVEL,
    SNOW,
    DESERT
}
