/*
 * Declares placement levels from GROUND to WALL, and object categories ending in NONE.
 */
namespace RoomObjectEnum
{
    public enum RoomObjectLevel
    {
        GROUND,
        NORMAL,
        TABLE,
        DESK,
        WALL
    }

    public enum RoomObjectType
    {
        TABLE,
        CHAIR,
        LIGHT,
        DECO,
        MISC,
        NONE
    }
}
