/*
 * Spawns dust particles tied to animation frames. After Init and SetList, each Show with a new
 * frame index spawns every setting for that frame through BattleController's particle pool at the
 * enemy's position. lastFrame makes repeated calls for the same frame spawn once, and Reset or a
 * new list clears it so the frame can fire again.
 */
using System.Collections.Generic;
using ChemistBattleAI;
using UnityEngine;

namespace CharacterChemist
{
    public class EnemyDust : MonoBehaviour
    {
        private Enemy enemy;
        private List<EnemyDustSettings> listDustSetting;
        private int lastFrame = -1;

        public void Init(Enemy _enemy)
        {
            enemy = _enemy;
            Reset();
        }

        public void SetList(List<EnemyDustSettings> _list)
        {
            listDustSetting = _list;
            lastFrame = -1;
        }

        public void Show(int _indexFrame)
        {
            if (enemy == null || listDustSetting == null || _indexFrame == lastFrame)
            {
                return;
            }
            lastFrame = _indexFrame;

            // Only a Right facing mirrors the offset x; every other direction uses it as set.
            bool _isFlip = enemy.CurrentDirection == GlobalEnum.Direction.Right;
            for (int i = 0; i < listDustSetting.Count; i++)
            {
                EnemyDustSettings _setting = listDustSetting[i];
                if (_setting.index != _indexFrame)
                {
                    continue;
                }

                Vector3 _offset = new Vector3(_isFlip ? -_setting.particleOffset.x : _setting.particleOffset.x, _setting.particleOffset.y, 0f);
                // Every matching setting spawns, not just the first.
                BattleController.Instance.particlePoolingController.SpawnParticle(_setting.particleID, enemy.POSITION, _offset, Vector3.one, 22, _isFlip);
            }
        }

        public void Reset()
        {
            lastFrame = -1;
        }
    }
}
