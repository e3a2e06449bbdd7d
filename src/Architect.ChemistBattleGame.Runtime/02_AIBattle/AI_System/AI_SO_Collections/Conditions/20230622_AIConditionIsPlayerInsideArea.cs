/*
 * Exact negation of the base IsPlayerOutsideArea check, so it is true whenever the player's
 * position lies within the enemy's field, whatever its death or collider state.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName ="Battle/AI Condition/IsPlayerInsideArea" , fileName = "AI_Condition_IsPlayerInsideArea")]

    public class AIConditionIsPlayerInsideArea : AICondition
    {
        public override void Setup()
        {
            
        }
        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
            return !IsPlayerOutsideArea(_enemy, _player);
        }

        public override void Reset()
        {
            
        }
    }
}
