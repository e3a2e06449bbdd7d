/*
 * Idle step that asks Move for zero movement on each Run. Init and Setup only call their base
 * versions, and Reset does nothing.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Idle", fileName = "AI_Action_Idle_")]
    public class AIActionIdle : AIAction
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
            Move(Vector2.zero);
        }

        public override void Reset()
        {
        }
    }
}
