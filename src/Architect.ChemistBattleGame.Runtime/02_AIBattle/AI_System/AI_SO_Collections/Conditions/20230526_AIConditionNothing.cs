/*
 * Fulfilled whenever the enemy is not flagged as hit, with no player or distance check and no
 * state kept between calls.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName ="Battle/AI Condition/Nothing" , fileName = "AI_Condition_Nothing")]

    public class AIConditionNothing : AICondition
    {
        public override void Setup()
        {
            
        }
        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
            return !_enemy.IsHitted;
        }

        public override void Reset()
        {
            
        }
    }
}
