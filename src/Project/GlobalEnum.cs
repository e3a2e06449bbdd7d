/*
 * Shared enums for animation states, area groups and projectile identifiers; AnimState and
 * BulletID pin explicit numbers, so those values do not depend on declaration order.
 */
using UnityEngine;

namespace GlobalEnum
{
    public enum AnimState
    {
        /// <summary>
        /// The values are explicit and have gaps, so casting an integer such as 2 gives an unnamed
        /// AnimState rather than CHARGE.
        /// </summary>
        NORMAL = 1,
        CHARGE = 5,
        ATTACK = 9,
        TRAP = 15,
        HORSERIDE = 22,
        FISHING = 44,
        END = 51,
    }

    public enum AreaGroupID
    {
        NONE,
        GROUP_1,
        GROUP_2,
    }

    public enum BulletID
    {
        NONE,
        //pendiek player
        ///sai
        Dart = 1,
        Throwing_Axe = 11,
        ///kunai
        Throwing_Dagger = 22,
        Poisonous_Shuriken = 31,
        ///yoyo
        Chakram = 41,
        Poisonous_Dart = 51,
        ///dual wield
        Kunai = 56,
        Detonator = 66,
        Stone_Rain_Up = 401,
        Stone_Rain_Down = 402,
        Stone_Rain_Shadow = 403,
        //Bullet Drosera Boss
        Bullet_Drosera_Atk4 = 501,

        FX_Projectile_Nut = 551,
        /// <summary>
        /// These follow 551 implicitly, so Bomb is 552, Purple_Flame is 553 and Red_Flame is 554.
        /// </summary>
        FX_Projectile_Bomb,
        FX_Projectile_Purple_Flame,
        FX_Projectile_Red_Flame,

        //panah yorn boss
        Bullet_1 = 1001,
        Bullet_2 = 1002,
        Bullet_3 = 1003,
        Bullet_4 = 1004,
        Bullet_5 = 1005,
        Bullet_6 = 1006,
        Bullet_7 = 1007,
        Bullet_8 = 1008,
        Bullet_9 = 1009,
        Bullet_10 = 1010,
        Bullet_11 = 1011,
        Bullet_12 = 1012,
        Bullet_13 = 1013,
        Bullet_14 = 1014,
    }
}
