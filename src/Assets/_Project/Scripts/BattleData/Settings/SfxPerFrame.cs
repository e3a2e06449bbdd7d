/*
 * Serializable pair of a frame index and an SFX ID, which defaults to NONE.
 */
using UnityEngine;
using Sirenix.OdinInspector;

namespace ChemistBattleAI
{
    [System.Serializable]
    public class SfxPerFrame
    {
        public int index = 0;
        public AudioEnum.SFXID sfxID = AudioEnum.SFXID.NONE;
    }
}
