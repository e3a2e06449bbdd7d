/*
 * Item rarity tiers, rising by one from COMMON = 0 to LEGEND = 5.
 */
namespace ItemEnum
{
    public enum ItemGrade
    {
        COMMON = 0,
        UNCOMMON = 1,
        RARE = 2,
        EPIC = 3,
        UNIQUE = 4,
        LEGEND = 5,
    }
}
