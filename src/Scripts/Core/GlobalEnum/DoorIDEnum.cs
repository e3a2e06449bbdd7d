/*
 * Identifies doors, mostly building entrances, with NONE = 0 and MC_HOUSE = 1 and the rest
 * numbered implicitly after TAVERN_1F.
 */
using UnityEngine;

namespace GlobalEnum
{
    public enum DoorID
    {
        NONE = 0,
        MC_HOUSE = 1,

        /// <summary>
        /// From TAVERN_1F = 2, each member takes the previous value plus one (HOUSE01 = 10,
        /// SNOW_INTERIOR = 34), so inserting a member shifts every value after it.
        /// </summary>
        TAVERN_1F = 2,
        OLIVE_STORE,
        BATHHOUSE,
        BATHHOUSE_F,
        BATHHOUSE_M,
        BLACKSMITH,
        CARPENTER,
        CHURCH,
        HOUSE01,
        HOUSE02,
        HOUSE03,
        HOUSE04,
        HOUSE05,
        HOUSE06,
        HOUSE07,
        HOUSE08,
        HOUSE09,
        HOUSE10,
        HOUSE11,
        MONASTERY,
        POLICE_STATION,
        RANCH_1F,
        TAILORSHOP,
        TENT,
        TOWN_HALL_1F,
        FISH_SHOP_1F,

        MED_ASSO,
        TEST_CAMP,
        CLINIC,
        RANGER,
        MATHEO,
        DESERT_INTERIOR,
        SNOW_INTERIOR
    }
}
