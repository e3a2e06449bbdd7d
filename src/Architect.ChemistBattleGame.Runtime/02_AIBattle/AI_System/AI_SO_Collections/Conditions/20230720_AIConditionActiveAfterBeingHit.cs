/*
 * Fulfilled while the enemy's movement state is KNOCK_BACK or NO_KNOCK_BACK; any other movement
 * state returns false, the player argument is ignored and no state is kept.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName ="Battle/AI Condition/Active After Being Hit" , fileName = "AI_Condition_ActiveAfterBeingHit")]

    public class AIConditionActiveAfterBeingHit : AICondition
    {
        public override void Setup()
        {
            
        }
        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
            return _enemy.STATE_MOVE == GlobalEnum.StateMove.KNOCK_BACK || 
                   _enemy.STATE_MOVE == GlobalEnum.StateMove.NO_KNOCK_BACK;
        }

        public override void Reset()
        {
            
        }
    }
}
