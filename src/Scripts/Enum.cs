/*
 * Declares two plain enums in the ItemEnum namespace, one naming key items and one naming material
 * categories.
 */
using UnityEngine;

namespace ItemEnum
{
    /// <summary>
    /// Members take implicit int values in declaration order, from HEALTH_EXPAND_1 = 0 to
    /// ADVANCED_FISHING_ROD = 28, so inserting or reordering entries shifts every later value.
    /// </summary>
    public enum KeyItemID
    {
        HEALTH_EXPAND_1,
        HEALTH_EXPAND_2,
        WINGED_BOOTS,
        LUCKY_CHARM,
        HOOKTIME_EXPAND,
        TREASURE_CHANCE,
        SPEED_EXPAND_1,
        SPEED_EXPAND_2,
        STAMINA_EXPAND_1,
        STAMINA_EXPAND_2,
        FISH_QUICKER,
        CRITICAL_CHANCE,
        STUN_IMMUNE,
        HEALTH_SYPHON,
        ROLLDELAY_REDUCE,
        KNOCKBACK,
        FLIP_ARMOR,
        AOE_DAMAGE,
        PIERCE,
        PENETRATE,
        FISH_RANGE_1,
        FISH_RANGE_2,
        FISH_RANGE_3,
        FISH_RANGE_4,
        DOUBLE_FORAGE,
        HORSE_WHISTLE,
        BASIC_FISHING_ROD,
        INTERMEDIATE_FISHING_ROD,
        ADVANCED_FISHING_ROD
    }

    /// <summary>
    /// Implicit values run from HERB = 0 to MEALS = 5, in declaration order.
    /// </summary>
    public enum MaterialType
    {
        HERB,
        WOOD,
        MINERAL,
        OTHER,
        CONSUMABLE,
        MEALS
    }
}
