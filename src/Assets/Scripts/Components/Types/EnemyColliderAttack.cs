/*
 * Drives one attack hitbox from per-frame settings. SetList supplies the settings, and Show shapes
 * and enables the box for the given animation frame and the enemy's facing, or disables it when no
 * setting matches. Init and SetList both disable the box, so a new list starts with no active
 * hitbox.
 */
using System.Collections.Generic;
using ChemistBattleAI;
using UnityEngine;

namespace CharacterChemist
{
    public class EnemyColliderAttack : MonoBehaviour
    {
        [SerializeField] private BoxCollider2D colliderAttack;

        private Enemy enemy;
        private List<ColliderSettings> listColliderSetting;

        public void Init(Enemy _enemy)
        {
            enemy = _enemy;
            Reset();
        }

        public void SetList(List<ColliderSettings> _list)
        {
            listColliderSetting = _list;
            Reset();
        }

        public void Show(int _indexFrame)
        {
            if (enemy == null || colliderAttack == null || listColliderSetting == null)
            {
                return;
            }

            GlobalEnum.Direction _dir = enemy.CurrentDirection;
            for (int i = 0; i < listColliderSetting.Count; i++)
            {
                ColliderSettings _setting = listColliderSetting[i];
                // The first setting matching both the frame and the direction wins, and later ones
                // are ignored.
                if (_setting.index != _indexFrame)
                {
                    continue;
                }

                // A Left setting also serves a Right-facing enemy, and the reverse, by mirroring.
                // Other directions must match exactly.
                bool _isMirror = (_dir == GlobalEnum.Direction.Right && _setting.direction == GlobalEnum.Direction.Left) ||
                                 (_dir == GlobalEnum.Direction.Left && _setting.direction == GlobalEnum.Direction.Right);

                if (_setting.direction == _dir || _isMirror)
                {
                    colliderAttack.enabled = true;
                    colliderAttack.size = _setting.size;
                    // Mirroring negates the offset x and the z rotation, so offset (0.5, 0.2) at
                    // 30 degrees becomes (-0.5, 0.2) at -30 degrees.
                    colliderAttack.offset = _isMirror ? new Vector2(-_setting.offset.x, _setting.offset.y) : _setting.offset;
                    colliderAttack.transform.localEulerAngles = new Vector3(0f, 0f, _isMirror ? -_setting.rotateZ : _setting.rotateZ);
                    return;
                }
            }

            // With no match for this frame the box is disabled, so the hitbox exists only on
            // frames that define it.
            Reset();
        }

        public void Reset()
        {
            if (colliderAttack != null)
            {
                colliderAttack.enabled = false;
            }
        }
    }
}
