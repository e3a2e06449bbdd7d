/*
 * Declares two plain state enums, ANIMAL_STATE and FlyState, with no logic.
 */
namespace ANIMAL_ENUM
{
    public enum ANIMAL_STATE
    {
        BEGIN,
        IDLE,
        MOVE,
        FLY,
    }

    public enum FlyState
    {
        NONE,
        TAKE_OFF,
        FLY,
        LANDING,
    }
}
