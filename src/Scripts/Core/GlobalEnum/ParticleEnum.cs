/*
 * Identifies particle effects by number, grouped into value bands by kind, and separately
 * identifies rubble particles by stone or gem type and region.
 */
using UnityEngine;

namespace GlobalEnum
{
    public enum ParticleID
    {
        NONE = 0,
        /// <summary>
        /// Water effects take 21 to 24.
        /// </summary>
        particle_water_splash = 21,
        particle_water_Ripple = 22,
        particle_water_RippleBaitThrow = 23,
        particle_water_RippleStruggle = 24,

        /// <summary>
        /// Dirt particles take one value per region: plains 51, forest 52, desert 53, snow 54.
        /// </summary>
        Particle_Dirt_Plains = 51,
        Particle_Dirt_Forest = 52,
        Particle_Dirt_Desert= 53,
        Particle_Dirt_Snow = 54,

        /// <summary>
        /// Tool impacts use a band of 20 per tool, with variants A to C at +1 to +3: axe from 101,
        /// hammer from 121, sickle from 141.
        /// </summary>
        particle_Impact_Axe_A = 101,
        particle_Impact_Axe_B = 102,
        particle_Impact_Axe_C = 103,

        particle_Impact_Hammer_A = 121,
        particle_Impact_Hammer_B = 122,
        particle_Impact_Hammer_C = 123,

        particle_Impact_Sickle_A = 141,
        particle_Impact_Sickle_B = 142,
        particle_Impact_Sickle_C = 143,

        /// <summary>
        /// General impact effects share 170 to 179, with gaps.
        /// </summary>
        particle_Impact_Critical = 170,
        particle_Impact_Null = 172,
        particle_Impact_NullX = 173,
        particle_Impact_Overlay = 174,        
        particle_Impact_Monster_Attack = 176,
        particle_Impact_Monster_Bump = 178,

        particle_Impact_Ineffective = 179,

        particle_TreeSmoke_1 = 301,
        particle_TreeSmoke_2 = 302,
        particle_RockSmoke_1 = 321,
        particle_SmokeForPlants = 325,

        particle_dust_run_1 = 501,
        particle_dust_dash_1 = 511,
        particle_dust_norm_1 = 521,
        particle_monster_died = 701,
        particle_caterpillar_dig = 702,

        particle_MCSplashCharge  = 801,
        particle_attack_general_A = 1200,
        particle_attack_general_B = 1201,
        /// <summary>
        /// particle_wrong is listed after 1201 but numbered 1000, so the listing does not follow
        /// numeric order here.
        /// </summary>
        particle_wrong = 1000,
        particle_nut_mole = 1500,
        particle_pirate_king = 1501, 
        //Death Effect
        Particle_FX_Death_A = 2001,
        Particle_FX_Death_B = 2002,
        Particle_FX_Death_C = 2003,
        Particle_FX_Suction = 2004,
    }
    /// <summary>
    /// The tens digit groups the material and the ones digit the variant, so LIMESTONE_DESERT = 33
    /// is the third limestone entry in group 3.
    /// </summary>
    public enum ParticleRubbleID
    {
        NONE = 0,
        BASALT_FOREST = 1,
        BASALT_SNOW = 2,
        EMERALD = 11,
        GRANITE_DESERT = 21,
        GRANITE_FOREST = 22,
        LIMESTONE_SNOW = 31,
        LIMESTONE_PLAINS = 32,
        LIMESTONE_DESERT = 33,
        MARBLE_SNOW = 41,
        MARBLE_DESERT = 42,
        STONE_PLAINS = 51,
        SAPPHIRE = 61,
        TOPAZ = 71,

    }

}
