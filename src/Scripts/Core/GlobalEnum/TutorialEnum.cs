/*
 * Tutorial IDs; TUTORIAL_FISHING and Tutorial_Battle_A both equal 1, so they compare equal.
 */
using UnityEngine;

namespace GlobalEnum
{
    [System.Serializable]
    public enum TutorialEnum
    {
        TUTORIAL_POTION_CRAFT = 0,
        TUTORIAL_FISHING = 1,
        Tutorial_Battle_A = 1,

        Tutorial_B = 11,

        Tutorial_C = 21,


        Tutorial_D = 31,


        Tutorial_E = 41,
    }
}
