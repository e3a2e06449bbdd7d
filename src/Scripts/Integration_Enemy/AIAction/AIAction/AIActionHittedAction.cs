/*
 * Hit reaction. Every Run asks Move for zero movement, and the enemy is turned once until Reset.
 * An enemy to the right of the player keeps its current direction; otherwise it faces Right.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Hit", fileName = "AI_Action_Hit")]
    public class AIActionHitted : AIAction
    {
        private bool isShow;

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
            Move(Vector2.zero);

            if (!isShow)
            {
                isShow = true;
                GlobalEnum.Direction nDirection = _enemy.POSITION.x > _player.POSITION.x ? _enemy.CurrentDirection : GlobalEnum.Direction.Right;
                enemy.SetDirection(nDirection);
            }
        }

        public override void Reset()
        {
            isShow = false;
        }
    }
}
