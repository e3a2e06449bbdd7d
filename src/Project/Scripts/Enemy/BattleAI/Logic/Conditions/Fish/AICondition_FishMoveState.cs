/*
 * Passes when the fishing controller's state equals the configured state.
 */
using UnityEngine;
namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Condition/Fish/Move State", fileName = "AI_Condition_Fish_MoveState")]
    public class AIConditionFishMoveState : AICondition
    {
        public MiniGameEnum.FishingState state;

        public override void Setup() { }

        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
            // Without a fishing controller the check fails, whatever state is configured.
            if (FishingController.Instance == null) return false;

            return FishingController.Instance.STATE == state;
        }

        public override void Reset() { }
    }
}
