/*
 * Casts the enemy to Animal, which throws for any other Enemy type, and is true when that animal's
 * collideArea reference is null.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Condition/Bird/InsideArea", fileName = "AI_Condition_Bird_InsideArea")]

    public class AIConditionIsBirdInsideArea : AICondition
    {
        public override void Setup()
        {
            
        }
        
        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
            var mAnimal = (Animal)_enemy;

            return mAnimal.collideArea == null;
        }

        public override void Reset()
        {
            
        }
    }
}
