/*
 * Casts the enemy to Animal, which throws for any other Enemy type, and is true when that animal's
 * collideArea reference is set, the inverse of the null test.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Condition/Bird/OutsideArea", fileName = "AI_Condition_Bird_OutsideArea")]

    public class AIConditionIsBirdOutsideArea : AICondition
    {
        public override void Setup()
        {
            
        }

        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
            var mAnimal = (Animal)_enemy;

            return mAnimal.collideArea != null;
        }

        public override void Reset()
        {
            
        }
    }
}
