/*
 * Sets the integer IDs, defense types and movement categories for monsters. Most IDs are given
 * explicitly, with gaps between groups, so a new monster can take an unused number without
 * shifting existing ones. Members without a value take the previous value plus one.
 */
using UnityEngine;

namespace MonsterEnum{
    public enum MonsterID{
        NONE,
        DUMMY,

        //CITY//
        Bird_city = 2,
        FishLevel1_city = 4,
        FishLevel2_city = 5,
        FishLevel3_city = 6,
        FishObject_city = 7,
        
        FishLevel3_snow = 8,
        Cow = 9,
        Sheep = 10,

        GREEN_BLOB = 11,
        MINI_GREEN_BLOB = 12,
        ABYSS_BLOB = 13,
        MINI_ABYSS_BLOB = 14,

        HUNGRY_SPORE = 41,

        //tier_2//
        RAIN_BEETLE = 51,
        DESERT_BEETLE = 55,
        GOLD_BEETLE = 56,

        FOREST_OWL = 163,
        MOUNTAIN_OWL = 165,

        HONEY_BEAR = 211,
        BLACKPAW = 212,

        LEAF_SPINNER = 241,

        SEED_THROWER = 291,

        CAVE_BOMBER = 321,
        HURRICANER = 322,

        PLAINS_SAVAGE = 341,

        NUT_MOLE = 361,

        STARVING_FLY = 381,

        JUNGLE_VINE = 401,
        FOREST_WATCHMAN = 402,
        DESERT_MANDRAGORA = 403,

        DEADLY_CRAB = 422,

        PIRATE_KING = 442,
        ORC_SENTINEL = 443,
        GOBLIN_BANDIT = 444,
        GOBLIN_MARAUDER = 445,

        FOREST_BAT = 481,
        MOUNTAIN_BAT = 482,
        DESERT_BAT = 483,
        TARANTULA = 501,

        ELDER_WOLF = 521,
        MOUNTAIN_WOLF = 522,

        SPINNING_DRAGONFLY = 541,

        GRAVE_CATERPILLAR = 561,
        BROWN_CATERPILLAR = 562,
        MOUNTAIN_BLOWER = 681,

        SILVER_HAWK = 701,

        JUGGERNAUT = 721,

        KOBLIN_GENERAL = 741,
        KOBLIN_ASSASSIN = 742,
        KOBLIN_MAGE = 743,
        RED_KOBLIN = 744,

        MOUNTAIN_OX = 761,
        CATACOMB_DIGGER = 781,
        FOREST_COFFIN = 782,

        //SIDE
        Fish_Quest_Leano = 1001,
        Chiken = 2001,
        Sheep2 = 2005,
        ButterflyA = 2010,
        /// <summary>
        /// Unvalued members count up from ButterflyA, so ButterflyB is 2011 and ButterflyF is 2015.
        /// Inserting a member here would renumber every butterfly after it.
        /// </summary>
        ButterflyB,
        ButterflyC,
        ButterflyD,
        ButterflyE,
        ButterflyF,
        DuckA = 2111,
        /// <summary>
        /// DuckB takes 2112, one past DuckA.
        /// </summary>
        DuckB,

        //TEAM//
        MANDRAGORA_A = 5001,
        MANDRAGORA_B = 5002,
        MANDRAGORA_C = 5003,
        
        //BOSS//
        BOSS_CATERPILLAR = 10001,
        /// <summary>
        /// Counts on from BOSS_CATERPILLAR to 10002, and the list ends with BOSS_CATERPILLAR_1 at
        /// 10005.
        /// </summary>
        BOSS_DROSERA,
        BOSS_WENDIGO,
        BOSS_CYCLOPS,
        BOSS_CATERPILLAR_1
    }
    
    /// <summary>
    /// NONE is 0, so an unassigned field holds it. The other types step by 20, except the two
    /// armored grades, which sit next to each other at 61 and 62.
    /// </summary>
    public enum MonsterType{
        NONE,
        NORMAL = 1,
        SHIELDED = 21,
        TOUGH = 41,
        ARMORED_I = 61,
        ARMORED_II = 62
    }

    public enum MonsterCategory{
        NONE,
        GROUND,
        FLYING,
        IDLE
    }
}
