/*
 * True only when the enemy's INDEX_POSITION is none of 0, 22 or 23 and its current battleAI logic
 * is neither of the two bird fly logics named here, compared by exact clone name.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Condition/Bird/EventActive", fileName = "AI_Condition_Bird_EventActive")]

    public class AIConditionIsBirdEventActive : AICondition
    {
        public override void Setup()
        {
            
        }
        
        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
            return _enemy.INDEX_POSITION != 0 &&
                   _enemy.INDEX_POSITION != 22 &&
                   _enemy.INDEX_POSITION != 23 &&
                   _enemy.battleAI.CurrentAILogic.name != "AI_Logic_BIRD_FLY COLLIDE WITH MC AND NPC(Clone)" && 
                   _enemy.battleAI.CurrentAILogic.name != "AI_Logic_BIRD_FLY NEW POS(Clone)";
        }

        public override void Reset()
        {
            
        }
    }
}
