/*
 * Mirrors the player's IsAttacking flag and ignores the enemy entirely; Setup and Reset keep no
 * state, so the result depends only on that flag.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName ="Battle/AI Condition/Player Is Attacking" , fileName = "AI_Condition_Player_Is_Attacking")]

    public class AIConditionIsAttacking : AICondition
    {
        public override void Setup()
        {
            
        }
        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
            return _player.IsAttacking;
        }

        public override void Reset()
        {
            
        }
    }
}
