using UnityEngine;

namespace GlobalEnum
{
    /// <summary>
    /// Most members take implicit values, so the numbers in the summaries (12, 22, 32) hold only
    /// while no member is added or removed before them.
    /// </summary>
    public enum EmoticonIDEnum
    {
        NONE = 0,
        
        /// <summary>
        /// !(1)
        /// </summary>
        EXCLAMATIONMARK = 1,
        QUESTIONMARK = 2,
        HAPPY = 3,
        HEARTS_A = 4,
        AWKWARD,
        UNHAPPY,
        ANGRY,     //빡침, 화남
        SAD,
        PLAYFUL,  //장난
        SICK,     //아픔
        BLUSH,   //부끄

        /// <summary>
        /// 관심없음(12)
        /// </summary>
        IGNORANCE,
        SMIRK,
        MAD,
        SWEAT,  //땀삐질
        DOTS,
        DRINK_POTION,   //Drink Potion
        NOTICING,
        IDEA,    //Pro Tip
        SURPRISED,
        SMILE,

        /// <summary>
        /// 홀가분함,만족(22)
        /// </summary>
        RELIEVED,
        WORRIED,
        THUMBSUP,
        THINKING,  //Hmm..
        EXPLAINS,
        MELODY,
        MELODYBAD,
        MELODYNULL,
        CHAOTIC,  //그린맨
        SURPRISED2,

        /// <summary>
        /// 멘붕(학자 봤을 때)(32)
        /// </summary>
        NOTICING2,
        VERY_ANGRY,   //엄청 화남
        THROW_UP,  //구토
        BLUSH_2,
        EAT,
        BLUSH_3,
        /// <summary>
        /// TIRED is 38, which leaves 39 and 40 unused before BLINK = 41.
        /// </summary>
        TIRED,  //진땀뺌

        /// <summary>
        /// BUFF FX(41)
        /// </summary>
        BLINK = 41,
        VAPOR_BATH = 43,

        /// <summary>
        /// DOG EMOTICON
        /// </summary>
        DOG_PET = 61,
        /// <summary>
        /// Implicitly 62.
        /// </summary>
        DOG_HUNGRY,
        /// <summary>
        /// NON-CATEGORY
        /// </summary>
        HEARTS_B = 101,
        SLEEP = 117,
        NOD_AGREE = 211,
        NOD_DISAGREE = 215,

        /// <summary>
        /// FISHING EMOTICON
        /// </summary>
        FISH_EXP_1 = 1001,
        /// <summary>
        /// FISH_EXP_2 and FISH_EXP_3 take 1002 and 1003.
        /// </summary>
        FISH_EXP_2,
        FISH_EXP_3
    }
}
