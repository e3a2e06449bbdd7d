/*
 * True when the enemy is flagged as hit, as touched by the main character, or as dead, so death
 * alone also satisfies it; the player argument is unused and nothing is stored.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName ="Battle/AI Condition/Active After Being Touched" , fileName = "AI_Condition_ActiveAfterBeingTouched")]
    // Bakal dipanggil ketika musuh menentuh MC, digunakan otomatis oleh system mirip dengan AIConditionActiveAfterBeingsHit
    public class AIConditionActiveAfterBeingTouched:AICondition
    {
        public override void Setup()
        {
            
        }

        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
            return _enemy.IsHitted ||
                   _enemy.IsTouchedWithMC ||
                   _enemy.IS_DIED;
        }

        public override void Reset()
        {
            
        }
    }
}
