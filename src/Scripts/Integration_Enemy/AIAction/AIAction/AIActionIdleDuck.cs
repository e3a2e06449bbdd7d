/*
 * Idle step for ducks: each Run casts the enemy to Animal and calls its Move with zero, so the
 * enemy must be an Animal or the cast throws.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Duck/Idle", fileName = "AI_Action_Duck_Idle_")]
    public class AIActionIdleDuck : AIAction
    {
        public override void Init(Enemy _enemy) { base.Init(_enemy); }

        public override void Setup() { base.Setup(); }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            ((Animal)enemy).Move(Vector2.zero);
        }

        public override void Reset() { }
    }
}
