/*
 * Idle step that copies the configured totalWaitingIdle into the enemy's WaitingIdle on Setup,
 * then asks Move for zero movement on every Run.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Idle Waiting", fileName = "AI_Action__IdleWaiting")]
    public class AIActionIdleWaiting : AIAction
    {
        public float totalWaitingIdle;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
        }

        public override void Setup()
        {
            base.Setup();
            enemy.WaitingIdle = totalWaitingIdle;
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            Move(Vector2.zero);
        }

        public override void Reset()
        {

        }
    }
}
