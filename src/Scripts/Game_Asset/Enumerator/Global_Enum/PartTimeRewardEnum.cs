/*
 * Names three part-time reward kinds, numbered from GOLD at 0.
 */
using UnityEngine;

namespace PartTimeReward{
    public enum PartTimeRewardID{
        GOLD,
        WOOD,
        STONE
    }
}
