/*
 * Numbers every map or scene the player can be in, banded by area: city 0 to 10, open fields 101
 * to 253, interiors 300 to 337, activities 501 to 603, tests 998 and 999, then NONE = 1000 and
 * three entries above it.
 */
using UnityEngine;

namespace GlobalEnum
{
    /// <summary>
    /// CITY_CLIFF, not NONE, has the value 0, so a FieldID field that is never assigned reads as
    /// CITY_CLIFF.
    /// </summary>
    public enum FieldID
    {
        //Map : Plains
        CITY_CLIFF = 0,
        CITY_BEACH = 1,
        CITY_RANCH = 2,
        CITY_MIDTOWN = 3,
        CITY_PLAZA = 4,
        CITY_HOME = 5,
        CITY_PARK = 6,
        CITY_SQUARE = 7,
        CITY_GATE = 8,
        CITY_DOWNTOWN = 9,
        CITY_UPTOWN = 10,

        GENERAL_FIELD_1 = 101,
        GENERAL_FIELD_2 = 102,


        /// <summary>
        /// Each outer region keeps a band of 50: its station at x00 or x50, an interior one below
        /// where there is one, and fields one and two above (desert 199 to 202, snow 249 to 252).
        /// </summary>
        FOREST_STATION = 150,
        FOREST_FIELD_1 = 151,
        FOREST_FIELD_2 = 152,

        DESERT_INTERIOR = 199,
        DESERT_STATION = 200,
        DESERT_FIELD_1 = 201,
        DESERT_FIELD_2 = 202,

        SNOW_INTERIOR = 249,
        SNOW_STATION = 250,
        SNOW_FIELD_1 = 251,
        SNOW_FIELD_2 = 252,


        MAP_CITY = 253,
        /// <summary>
        /// 실제 PC가 거주하는 MC HOUSE
        /// </summary>
        MC_HOUSE = 300,
        GENERAL_STORE = 301,

        /// <summary>
        /// Interior scenes share names with DoorID and PortalID members but not their numbers
        /// (TAVERN_1F is 302 here and 2 in DoorID), so converting between these enums by casting
        /// does not give the matching member.
        /// </summary>
        TAVERN_1F = 302,
        TAVERN_2F = 303,
        BATHHOUSE = 304,
        BATHHOUSE_F = 305,
        BATHHOUSE_M = 306,
        BLACKSMITH = 307,
        CARPENTER = 308,
        CARPENTER_2F = 309,
        CHURCH = 310,
        HOUSE01 = 311,
        HOUSE02 = 312,
        HOUSE03 = 313,
        HOUSE04 = 314,
        HOUSE05 = 315,
        HOUSE06 = 316,
        HOUSE07 = 317,
        HOUSE08 = 318,
        HOUSE09 = 319,
        HOUSE10 = 320,
        HOUSE11 = 321,
        HOUSE07_2F = 322,      //미사용
        MONASTERY = 323,
        POLICE_STATION = 324,
        RANCH_1F = 325,
        TAILORSHOP = 326,
        TENT = 327,
        TOWN_HALL_1F = 328,
        FISH_SHOP_1F = 329,

        MED_ASSO = 330,
        TOWN_HALL_2F = 331,
        FISH_SHOP_2F = 332,
        RANCH_2F = 333,
        CLINIC = 334,
        TAVERN_1B = 335,
        RANGER = 336,
        MATHEO = 337,

        COOKING = 501,
        FISHING_PARK = 510,
        FISHING_RIVER = 511,
        FISHING_BEACH = 512,
        BEACH_CAFE = 601,
        BREWING = 603,

        //Test
        TEST_CAMP = 998,
        TEST_BATTLE = 999,

        /// <summary>
        /// NONE lies between the test scenes and FISHING_SNOW, ENEMYLAIR and CASTLECHARMLETTIA
        /// (1001 to 1003), so it cannot serve as an upper bound for real fields.
        /// </summary>
        NONE = 1000,

        FISHING_SNOW = 1001,
        ENEMYLAIR = 1002,
        CASTLECHARMLETTIA = 1003,
    }
}
