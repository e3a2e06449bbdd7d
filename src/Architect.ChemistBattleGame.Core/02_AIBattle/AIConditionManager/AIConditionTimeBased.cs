/*
 * Time-window condition: Setup draws a random extra between 0.1 and 1 that widens only the upper
 * bound of timeRange.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Condition/Time Based", fileName = "AI_Condition_TimeBased")]
    public class AIConditionTimeBased : AICondition
    {
        [MinMaxSlider(0,24)] public Vector2 timeRange = new Vector2(0, 23.9f);
        private Vector2 randomMultiplier  = new Vector2(0.1f, 1);

        private float rand;
        
        public override void Setup()
        {
            rand        = Random.Range(randomMultiplier.x, randomMultiplier.y);
        }

        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
            // True while the enemy lives and the hour is strictly inside the window; e.g. range
            // (0, 23.9) with extra 0.5 accepts hours above 0 and below 24.4.
            return !_enemy.IS_DIED && TimeManager.GET_TIME_IN_HOUR > timeRange.x && TimeManager.GET_TIME_IN_HOUR < timeRange.y + rand;
        }

        public override void Reset()
        {
            
        }
    }
}
