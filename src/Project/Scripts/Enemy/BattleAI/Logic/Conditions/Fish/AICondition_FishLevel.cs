/*
 * Passes when at least one listed fishing-rod item is unlocked.
 */
using System.Collections.Generic;
using UnityEngine;
namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Condition/Fish/Level", fileName = "AI_Condition_Fish_Level")]
    public class AIConditionFishLevel : AICondition
    {
        public List<ItemIDString> fishingRodLevels;

        public override void Setup() { }

        /// <summary>
        /// Checks the items in list order and returns at the first one whose lock state is false.
        /// An empty list fails.
        /// </summary>
        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
            for (int i = 0; i < fishingRodLevels.Count; i++)
            {
                var isLock = ItemDataManager.GET_ITEM_LOCK_STATE(fishingRodLevels[i].GetItemID);
                if (!isLock) return true;
            }

            return false;
        }

        public override void Reset() { }
    }
}
