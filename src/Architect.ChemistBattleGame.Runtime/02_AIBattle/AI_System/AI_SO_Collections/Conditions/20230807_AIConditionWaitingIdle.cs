/*
 * True once the enemy's WaitingIdle value has reached zero or gone below it; any positive
 * remaining value keeps the condition false.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Condition/Waiting Idle", fileName = "AI_Condition_Waiting_Idle")]

    public class AIConditionWaitingIdle : AICondition
    {
        public override void Setup()
        {
            
        }

        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {        
            return _enemy.WaitingIdle <= 0;
        }

        public override void Reset()
        {
            
        }
    }
}
