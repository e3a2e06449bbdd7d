/*
 * True when FieldCheckerManager reports the player's position outside the enemy's field, through
 * the shared base helper; no death or collider checks are made.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName ="Battle/AI Condition/IsPlayerOutsideArea" , fileName = "AI_Condition_IsPlayerOutsideArea")]

    public class AIConditionIsPlayerOutsideArea : AICondition
    {
        public override void Setup()
        {
            
        }
        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
            return IsPlayerOutsideArea(_enemy, _player);
        }

        public override void Reset()
        {
            
        }
    }
}
