/*
 * True once the enemy's battleAI.LIFETIME is strictly greater than lifeDuration; e.g. with
 * lifeDuration 3, a lifetime of exactly 3 still returns false.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Condition/Lifetime", fileName = "AI_Condition_Lifetime")]

    public class AIConditionLifetime : AICondition
    {
        public float lifeDuration;
        private float t;
        public override void Setup()
        {
            
        }
        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
            return _enemy.battleAI.LIFETIME > lifeDuration;
        }

        public override void Reset()
        {
            
        }
    }
}
