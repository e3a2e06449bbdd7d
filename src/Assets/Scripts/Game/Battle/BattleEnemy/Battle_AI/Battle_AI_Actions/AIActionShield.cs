/*
 * Holds position while turning to face the player each frame; nothing is set up or undone.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenuAttribute(menuName = StaticText.BATTLE_AI_ACTION + "Shield", fileName = StaticText.ASSET_AI_ACTION + "Shield")]
    public class AIActionShield : AIAction
    {
        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
        }

        public override void Setup()
        {
            base.Setup();
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            // The aim is recomputed on every Run, so facing tracks a moving player while movement
            // stays zero; Reset has nothing to restore.
            float angle = Mathf.Atan2(_player.POSITION.y - enemy.POSITION.y, _player.POSITION.x - enemy.POSITION.x) * 180 / Mathf.PI;
            dir = DegreeToVector2(angle);
            SetDirection(dir);
            Move(Vector2.zero);
        }

        public override void Reset()
        {

        }
    }
}
