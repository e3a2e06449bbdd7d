/*
 * Names six town areas, from NORTH = 0 to WEST = 5.
 */
namespace TownEnum
{
    public enum TownAreaID
    {
        NORTH,
        NORTH_EAST,
        EAST,
        SOUTH,
        PLAZA,
        WEST
    }
}
