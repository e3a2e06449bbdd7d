/*
 * Numbers broad map regions and a few special areas without gaps, from NONE = 0 to FISHING = 11.
 */
using UnityEngine;

namespace GlobalEnum
{
    public enum MapRegion
    {
        NONE = 0,
        PLAINS = 1,
        CITY = 2,
        FOREST = 3,
        DESERT = 4,
        SNOW = 5,
        ARENA = 6,
        BEACH_CAFE = 7,
        COOKING = 8,
        TAVERN_1F = 9,

        RANCH_1F = 10,
        FISHING = 11,

    }
}
