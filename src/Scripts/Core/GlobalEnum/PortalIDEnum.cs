/*
 * Identifies portals between scenes, numbered without gaps from NONE = 0 to SNOW_INTERIOR = 61.
 */
using UnityEngine;

namespace GlobalEnum
{
    public enum PortalID
    {
        //NONE
        NONE = 0,

        //CITY
        MC_HOME = 1,
        /// <summary>
        /// Values match DoorID only up to TAVERN_1F = 2; OLIVE_STORE_1F is 5 here while
        /// DoorID.OLIVE_STORE is 3, so the two enums cannot be converted by casting.
        /// </summary>
        TAVERN_1F = 2,
        /// <summary>
        /// Buildings with an upper floor get separate portals for each direction, as with
        /// TAVERN_2F_DOWN = 3 and TAVERN_2F_UP = 4.
        /// </summary>
        TAVERN_2F_DOWN = 3,
        TAVERN_2F_UP = 4,
        OLIVE_STORE_1F = 5,
        OLIVE_STORE_2F_DOWN = 6,
        CITY_TO_GENERAL_FIELD = 7,
        GENERAL_FIELD_TO_CITY = 8,
        BATHHOUSE = 9,
        BATHHOUSE_F = 10,
        BATHHOUSE_M = 11,
        BLACKSMITH = 12,
        CARPENTER = 13,
        CARPENTER_2F_UP = 14,
        CARPENTER_2F_DOWN = 15,
        CHURCH = 16,
        HOUSE01 = 17,
        HOUSE02 = 18,
        HOUSE03 = 19,
        HOUSE04 = 20,
        HOUSE05 = 21,
        HOUSE06 = 22,
        HOUSE07 = 23,
        HOUSE07_2F_UP = 24,     //미사용
        HOUSE07_2F_DOWN = 25,   //미사용
        HOUSE08 = 26,
        HOUSE09 = 27,
        HOUSE10 = 28,
        HOUSE11 = 29,
        MONASTERY = 30,
        POLICE_STATION = 31,
        RANCH = 32,
        TAILORSHOP = 33,
        TENT = 34,
        TOWN_HALL = 35,
        FISH_SHOP_1F = 36,

        MED_ASSO = 37,
        TOWN_HALL_2F_UP = 38,
        TOWN_HALL_2F_UP_R = 39,
        TOWN_HALL_2F_DOWN = 40,
        TOWN_HALL_2F_DOWN_R = 41,
        TEST_BATTLE = 42,
        FISH_SHOP_2F_UP = 43,
        FISH_SHOP_2F_DOWN = 44,
        TEST_CAMP = 45,
        TEST_CAMP_IN = 46,

        //field
        SNOW_TO_GENERAL_FIELD = 47,  // SNOW -> PLAINS
        /// <summary>
        /// Field links are directed: GENERAL_FIELD_TO_SNOW = 48 and SNOW_TO_GENERAL_FIELD = 47 are
        /// separate members, one for each way.
        /// </summary>
        GENERAL_FIELD_TO_SNOW = 48,  // PLAINS -> SNOW
        GENERAL_FIELD_TO_DESERT = 49,  // PLAINS -> DESERT
        GENERAL_FIELD_TO_FOREST = 50, // PLAINS -> FOREST
        DESERT_TO_GENERAL_FIELD = 51,  // DESERT -> PLAINS
        FOREST_TO_GENERAL_FIELD = 52,   //FOREST -> PLAINS

        RANCH_2F_UP = 53,
        RANCH_2F_DOWN = 54,
        CLINIC = 55,
        TAVERN_1B_DOWN = 56,
        TAVERN_1B_UP = 57,
        RANGER = 58,
        MATHEO = 59,
        DESERT_INTERIOR = 60,
        /// <summary>
        /// SNOW_INTERIOR holds the highest value, 61; appending after it keeps the sequence without
        /// gaps.
        /// </summary>
        SNOW_INTERIOR = 61
    }
}
