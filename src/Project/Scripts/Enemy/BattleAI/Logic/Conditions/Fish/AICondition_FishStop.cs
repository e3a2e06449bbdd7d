/*
 * Passes while the fishing controller reports a struggle and this enemy is not the caught fish.
 */
using UnityEngine;
namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Condition/Fish/Stop", fileName = "AI_Condition_Fish_Stop")]
    public class AIConditionFishStop : AICondition
    {
        public override void Setup() { }

        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
            if (FishingController.Instance == null) return false;

            // The caught fish itself always fails this check.
            return FishingController.Instance.CatchFish != _enemy && FishingController.Instance.IsStruggle;
        }

        public override void Reset() { }
    }
}
