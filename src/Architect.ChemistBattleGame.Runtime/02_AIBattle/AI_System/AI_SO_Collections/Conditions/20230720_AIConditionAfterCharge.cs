/*
 * Checks only the newest entry in the enemy's battleAI.HasTriggeredAILogic list and is true when
 * its string form contains "_Charge"; a null or empty list yields false, and older entries are
 * never consulted.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Condition/After Charge", fileName = "AI_Condition_AfterCharge")]
    public class AIConditionAfterCharge : AICondition
    {
        public override void Setup()
        {            
        }

        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
            var mlogics = _enemy.battleAI.HasTriggeredAILogic;

            if (mlogics == null || mlogics.Count == 0)
            {
                return false;
            }

            var lastFrame = mlogics[mlogics.Count - 1];

            return lastFrame.ToString().Contains("_Charge");
        }

        public override void Reset()
        {
            
        }
    }
}
