/*
 * Counterpart of the after-animation condition: Fulfilled is true as soon as any AILogic listed
 * here is missing from the enemy's battleAI under its name plus "(Clone)", and false when all are
 * present or the list is null or empty.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ChemistBattleAI
{
    /* AI Condition 
     * Untuk syarat sebelum animasi berakhir 
     */
    
    [CreateAssetMenu(menuName = "Battle/AI Condition/Active Before Animation Finished", fileName = "AI_Condition_ActiveBeforeAnimationFinished_")]

    public class AIConditionActiveBeforeAnimationFinished : AICondition
    {
        [SerializeField] private List<AILogic> logics;

        public override void Setup()
        {
        }

        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
            if (logics == null || logics.Count == 0)
            {
                return false;
            }

            var result = false;
            
            for (var index = 0; index < logics.Count; index++)
            {
                var mLogic = logics[index];

                // With A and B listed and only A(Clone) present, B is missing, so the result is
                // true.
                if (_enemy.battleAI.LogicNameContains(mLogic.name + "(Clone)")) continue;
                result = true;
                break;
            }

            return result;
        }

        public override void Reset()
        {
        }
    }
}
