/*
 * Loot presence check that ignores both characters and returns whether the battle controller's
 * loot drop pool reports any loot through IsHaveALoots.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Condition/ThereLoots", fileName = "AI_Condition_ThereLoots")]


    public class AIConditionThereLoots : AICondition
    {
        
        public override void Setup()
        {
           
        }

        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
            return BattleController.Instance.lootDropPoolingController.IsHaveALoots();
        }

        public override void Reset()
        {

      
        }
    }
}
