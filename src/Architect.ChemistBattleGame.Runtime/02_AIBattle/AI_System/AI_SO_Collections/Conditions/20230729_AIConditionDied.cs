/*
 * Returns the enemy's IS_DIED flag directly and ignores the player: a plain death check with no
 * hit or touch conditions added.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Condition/Died", fileName = "AI_Condition_Died")]

    public class AIConditionDied : AICondition
    {
        public override void Setup()
        {
            
        }
        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
            return _enemy.IS_DIED;
        }

        public override void Reset()
        {
            
        }
    }
}
