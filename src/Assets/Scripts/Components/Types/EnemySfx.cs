/*
 * Plays enemy sound effects tied to animation frames. Each Show with a new frame index plays every
 * listed effect for that frame as a one-shot 3D sound on the enemy. lastFrame skips repeated calls
 * for the same frame until Reset or SetList clears it.
 */
using System.Collections.Generic;
using ChemistBattleAI;
using UnityEngine;

namespace CharacterChemist
{
    public class EnemySfx : MonoBehaviour
    {
        private Enemy enemy;
        private List<SfxPerFrame> listSfxPerFrame;
        private int lastFrame = -1;

        public void Init(Enemy _enemy)
        {
            enemy = _enemy;
            Reset();
        }

        public void SetList(List<SfxPerFrame> _list)
        {
            listSfxPerFrame = _list;
            lastFrame = -1;
        }

        public void Show(int _indexFrame)
        {
            if (enemy == null || listSfxPerFrame == null || _indexFrame == lastFrame)
            {
                return;
            }
            lastFrame = _indexFrame;

            for (int i = 0; i < listSfxPerFrame.Count; i++)
            {
                // Entries with sfxID NONE are skipped even when their frame matches.
                if (listSfxPerFrame[i].index == _indexFrame && listSfxPerFrame[i].sfxID != AudioEnum.SFXID.NONE)
                {
                    Chemist_SFX.PLAY_SFX_ONE_SHOT_3D(listSfxPerFrame[i].sfxID, enemy.gameObject);
                }
            }
        }

        public void Reset()
        {
            lastFrame = -1;
        }
    }
}
