/*
 * Numbers the texture atlases for main-character bodies, tools and hat, and NPC bodies, from 0 to
 * 4.
 */
using UnityEngine;

namespace GlobalEnum
{
    public enum ChemistTextureAtlasID
    {
        MAIN_MALE_TORSO = 0,
        MAIN_FEMALE_TORSO = 1,
        MAIN_TOOLS_AND_HAT = 2,
        NPC_TORSO_1 = 3,
        NPC_TORSO_2 = 4,
    }
}
