/*
 * Passes when a fishing controller exists and its bait object is active.
 */
using UnityEngine;
namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Condition/Fish/CheckBait", fileName = "AI_Condition_Fish_CheckBait")]
    public class AIConditionFishCheckBait : AICondition
    {
        public override void Setup() { }

        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
            if (FishingController.Instance == null) return false;

            // activeSelf reads the bait's own active flag, not whether its parents are active.
            return FishingController.Instance.Bait.gameObject.activeSelf;
        }

        public override void Reset() { }
    }
}
