/*
 * Latching aggression check: Fulfilled turns isAggressive on the first time the enemy's HitCount
 * is above zero and then keeps returning true, because neither Setup nor Reset clears it.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Condition/Non Aggressive", fileName = "AI_Condition_NonAggressive")]
    public class AIConditionNonAggressive : AICondition
    {
        private bool isAggressive;
        
        public override void Setup()
        {            
        }

        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
            if (isAggressive == false && _enemy.HitCount > 0)
            {
                isAggressive = true;
            }

            return isAggressive;
        }

        public override void Reset()
        {
            
        }
    }
}
