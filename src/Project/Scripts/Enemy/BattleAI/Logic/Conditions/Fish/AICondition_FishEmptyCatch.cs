/*
 * Passes while nothing is caught and either no fish is being targeted or this enemy is the target.
 */
using UnityEngine;
namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Condition/Fish/Empty Catch", fileName = "AI_Condition_Fish_EmptyCatch")]
    public class AIConditionFishEmptyCatch : AICondition
    {
        public override void Setup() { }

        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
            if (FishingController.Instance == null) return false;

            var fishingController = FishingController.Instance;

            // A fish that is not the current target fails while another fish is targeted, so only
            // the target keeps passing.
            return fishingController.CatchFish == null && (fishingController.TargetingFish == null || fishingController.TargetingFish == _enemy);
        }

        public override void Reset() { }
    }
}
