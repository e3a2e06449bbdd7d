/*
 * Declares NPC identities, gender, current activity, overall and health state, movement speed,
 * plan kinds and the ways FP rises. No member here has an explicit value, so each takes its
 * position counted from zero.
 */
using UnityEngine;

namespace NPCEnum{
    /// <summary>
    /// Every ID is positional, so NONE is 0 and DELIVERY_BOX is 54. Adding or removing a member
    /// anywhere but the end shifts every later ID.
    /// </summary>
    public enum NpcID{
        NONE,
        RANDOM, //BOARD_MAIN_PLAYER//
        BUBBLE, //BOARD_MAIN_PLAYER//
        CASSANDRA,
        COLLIN,
        DAN,
        DEAN,
        DERREK,
        DEV,
        FORREST,
        GARRET,
        HANNAH,
        HELENE,
        KIPPS,
        LAURA,
        LEANO,
        LUCKE,
        MARIELE,
        MARTHA,
        MATHEO,
        MERCY,
        MOIRA,
        MYER,
        NESTOR,
        NOVA,
        OLIVE,
        OPALHEART,
        OSMAN,
        OTTMAR,
        REYNER,
        RUE,
        RUNEHEART,
        RUSSO,
        SOCELLIA,
        VICTOR,
        XIAO,
        YORN,
        ZEKE,
        CAMERA,
        NOXE,
        CONDUCTOR,
        VERTILINE,
        OLLIE,
        POSTBIRD,
        RANDOM_BATH_M_01,
        RANDOM_BATH_M_02,
        RANDOM_BATH_M_03,
        RANDOM_BATH_M_04,
        RANDOM_BATH_M_05,
        RANDOM_BATH_F_01,
        RANDOM_BATH_F_02,
        RANDOM_BATH_F_03,
        RANDOM_BATH_F_04,
        RANDOM_BATH_F_05,
        DELIVERY_BOX
    }

    /// <summary>
    /// MALE is 0, so an unassigned gender field reads as MALE.
    /// </summary>
    public enum NpcGender{
        MALE,
        FEMALE,
        OTHER
    }

    public enum NpcActivityState{
        IDLE,
        WALK,
        BATH,
        SIT,
        SLEEP,
        NAP,
        ACTION,

        WAITING_SEAT,

        SIT_ACTION,

        RETURN_SEAT,

        WAITING_BENCH_NAP
    }

    public enum NpcState{
        NORMAL,
        ON_INTERACT,
        ON_TRACKED,
        ON_EVENT,
        ON_FORCE_PLAN,
        ON_SLEEP,
        ON_SICK
    }

    public enum NpcHealthState{
        NORMAL,
        SICK,
        CURE,
        AWAY
    }

    public enum NpcMovementSpeedLevel{
        SLOW,
        NORMAL,
        FAST
    }

    public enum NPCPlanType{
        NONE,
        MOVE,
        IDLE,
        SLEEP,
        SIT,
        CHANGE_AREA,
        TALK,
        WORK,
        /// <summary>
        /// ACTION1 through ACTION15 run from 8 to 22, and BATH and NAP follow at 23 and 24.
        /// </summary>
        ACTION1,
        ACTION2,
        ACTION3,
        ACTION4,
        ACTION5,
        ACTION6,
        ACTION7,
        ACTION8,
        ACTION9,
        ACTION10,
        ACTION11,
        ACTION12,
        ACTION13,
        ACTION14,
        ACTION15,
        BATH,
        NAP
    }

    public enum FPIncreaseType{
        NONE,
        TALK,
        GIFT
    }
}
