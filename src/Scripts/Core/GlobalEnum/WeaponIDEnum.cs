/*
 * Numbers tool weapons by tier, and groups weapon, trap, throwing and homunculus kinds into type
 * bands.
 */
using UnityEngine;

namespace GlobalEnum
{
    public enum WeaponID
    {   
        /// <summary>
        /// Each tool's tiers step by 2 from its base, and the bases sit 20 apart (Sickle 1, Axe 21,
        /// Hammer 41), so Axe_02_Atk3 = 21 + 2 × 2 = 25.
        /// </summary>
        Sickle_00_Atk1 = 1,
        Sickle_01_Atk1 = 3,
        Sickle_02_Atk1 = 5,
        Sickle_03_Atk1 = 7,

        Axe_00_Atk3 = 21,
        Axe_01_Atk3 = 23,
        Axe_02_Atk3 = 25,
        Axe_03_Atk3 = 27,

        Hammer_00_Atk2 = 41,
        Hammer_01_Atk2 = 43,
        Hammer_02_Atk2 = 45,
        Hammer_03_Atk2 = 47,
    }

    public enum WeaponTypeEnum
    {
        /// <summary>
        /// Values 0 to 2 name whole categories; specific kinds start at 10, with traps from 101,
        /// throwing weapons from 141 and homunculi from 171.
        /// </summary>
        ALL_TOOLS = 0,
        ALL_WEAPON = 1,
        ALL_TRAP = 2,

        SICKLE = 10,
        AXE = 20,
        HAMMER = 30,

        RESTRAIN_TRAP = 101,
        BEAR_TRAP = 102,
        EXPLOSIVE_TRAP = 103,
        SNARE_TRAP = 104,
        ACID_TRAP = 105,

        THROWING_DART = 141,
        THROWING_AXE = 142,
        THROWING_DAGGER = 143,
        THROWING_SHURIKEN = 144,
        THROWING_CHAKRAM = 145,

        ARCHER_HOMONCULUS = 171,
        FIGHTER_HOMONCULUS = 172,
        EXPLOSIVE_HOMONCULUS = 173
    }
}
