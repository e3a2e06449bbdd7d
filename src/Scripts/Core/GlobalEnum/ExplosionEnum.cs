/*
 * Identifies explosion effects by number, grouped in value bands, and classifies explosions as
 * NONE or STATUS.
 */
using UnityEngine;

namespace GlobalEnum
{
    public enum ExplosionID
    {
        NONE = 0,
        Exlopsion_1 = 1,
        Exlopsion_2 = 2,
        Exlopsion_3 = 3,
        Exlopsion_4 = 4,
        Exlopsion_5 = 5,
        Exlopsion_6 = 6,
        Exlopsion_7 = 7,
        Exlopsion_8 = 8,
        Exlopsion_9 = 9,
        Exlopsion_10 = 10,
        Explosion_11 = 11,
        Explosion_12 = 12,
        Explosion_13 = 13,
        Explosion_14 = 14,
        /// <summary>
        /// The numbered explosions run 1 to 16, and no member holds 15.
        /// </summary>
        Explosion_16 = 16,

        Explosion_Dart = 55,

        /// <summary>
        /// Members here are not in numeric order: MiniBomber_Explosion = 51 sits below
        /// Explosion_101 in value whatever its position in the list.
        /// </summary>
        Explosion_101 = 101,
        MiniBomber_Explosion  = 51,



        /// <summary>
        /// Buff explosions use the 200 band: poison takes 201 and confusion 211.
        /// </summary>
        Explo_Buff_Poison_A   = 201,
        Explo_Buff_Confusion_A   = 211,
        //그림자 폭발 프리팹은 별도이다.
        Explosion_1_Shadow = 1001,
        /// <summary>
        /// Mandragora_A and Drosera_A each take their own thousands band, 2001 and 3001.
        /// </summary>
        Mandragora_A = 2001,
        Drosera_A = 3001,

        //skill
        Explosion_FX_Bad_Breath = 5001,
        /// <summary>
        /// Skill effects share the 5000 band, 5001 to 5006.
        /// </summary>
        Explosion_FX_Death_Explode = 5002,
        Explosion_FX_Projectile_Explode_Bomb = 5003,
        Explosion_FX_Projectile_Explode_Nut = 5004,
        //시드봄 보스 스킬 관련
        Explosion_FX_Projectile_Explode_Purple_Flame = 5005,
        Explosion_FX_Projectile_Explode_Red_Flame = 5006,
    }

    public enum ExplosionType
    {
        NONE = 0,

        STATUS = 1,
    }
}
