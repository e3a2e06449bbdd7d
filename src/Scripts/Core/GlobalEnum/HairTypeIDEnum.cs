/*
 * Hair style IDs 1 to 10; no member has 0, so default(HairTypeID) matches none.
 */
using UnityEngine;

namespace GlobalEnum
{
    public enum HairTypeID
    {
        HairA = 1,
        HairB = 2,
        HairC = 3,
        HairD = 4,
        HairE = 5,
        HairF = 6,
        HairG = 7,
        HairH = 8,
        HairI = 9,
        HairJ = 10,
    }
}
