/*
 * Inventory sort orders: values 1 to 10 pair ascending (odd) and descending (even) for each key,
 * and 11 to 14 each pick one element.
 */
namespace InventorySortEnum
{
    public enum InventorySortID
    {
        NONE = 0,
        QUANTITY_ASC = 1,
        QUANTITY_DESC = 2,
        WATER_ASC = 3,
        WATER_DESC = 4,
        FIRE_ASC = 5,
        FIRE_DESC = 6,
        WIND_ASC = 7,
        WIND_DESC = 8,
        EARTH_ASC = 9,
        EARTH_DESC = 10,
        FIRE = 11,
        WATER = 12,
        WIND = 13,
        EARTH = 14,
    }
}
