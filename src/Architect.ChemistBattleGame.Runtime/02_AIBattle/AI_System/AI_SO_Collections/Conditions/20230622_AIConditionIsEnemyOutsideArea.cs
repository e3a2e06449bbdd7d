/*
 * True when FieldCheckerManager reports the enemy's own position outside its field, unlike the
 * player variant, which tests the player's position; the player argument is not used.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName ="Battle/AI Condition/IsEnemyOutsideArea" , fileName = "AI_Condition_IsEnemyOutsideArea")]

    public class AIConditionIsEnemyOutsideArea : AICondition
    {
        public override void Setup()
        {
            
        }
        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
            var result =

                FieldCheckerManager.IS_OUTSIDE(_enemy.FIELD_ID, _enemy.POSITION);
            return result;
        }

        public override void Reset()
        {
            
        }
    }
}
