/*
 * Passes only for the enemy that the fishing controller currently holds as its caught fish.
 */
using UnityEngine;
namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Condition/Fish/Current Catch", fileName = "AI_Condition_Fish_CurrentCatch")]
    public class AIConditionFishCurrentCatch : AICondition
    {
        public override void Setup() { }

        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
            // Without a fishing controller in the scene, the condition fails.
            if (FishingController.Instance == null) return false;

            return FishingController.Instance.CatchFish == _enemy;
        }

        public override void Reset() { }
    }
}
