/*
 * Passes exactly when the duck manager reports its event as active, regardless of enemy or player.
 */
using UnityEngine;
namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Condition/Duck/EventActive", fileName = "AI_Condition_Duck_EventActive")]
    public class AIConditionIsDuckEventActive : AICondition
    {
        /// <summary>
        /// Holds no state, so Setup and Reset have nothing to do.
        /// </summary>
        public override void Setup() { }

        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
            return DuckManager.Instance.IsEventActive;
        }

        public override void Reset() { }
    }
}
