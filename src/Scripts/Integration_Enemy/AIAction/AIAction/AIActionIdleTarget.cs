/*
 * Keeps the enemy in place while turning it toward the player. Each Run aims dir from the enemy to
 * the player, sets the facing from it and asks Move for zero movement.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Idle Target", fileName = "AI_Action__IdleTarget")]
    public class AIActionIdleTarget : AIAction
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
            float nAngle = Mathf.Atan2(_player.POSITION.y - enemy.POSITION.y, _player.POSITION.x - enemy.POSITION.x) * 180 / Mathf.PI;
            dir = DegreeToVector2(nAngle);
            SetDirection(dir);
            Move(Vector3.zero);
        }

        public override void Reset()
        {

        }
    }
}
