/*
 * Declares hunger and food-preference enums; an unset value of either reads as NORMAL, which is
 * zero.
 */
namespace DOGIE_ENUM
{
    public enum DOGIE_STATE
    {
        NORMAL,
        HUNGRY,
    }

    public enum DOGIE_FOOD_STATE
    {
        NORMAL,
        FAVORITE,
        UNFAVORITE,
    }
}
