/*
 * Ties this condition to the enemy's battle AI logic list: Fulfilled is true only when every
 * AILogic listed here appears in the enemy's battleAI under its name plus "(Clone)", and Reset
 * then removes one of them from the cached enemy unless dontRemoveLogiscAfterFulfilled is set.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ChemistBattleAI
{
    /* AI Condition 
     * Untuk syarat animasi selesai dijalankan, kemudian menjalankan AI Logic dari AI itu sendiri 
     * Contoh: AI Event 101 Animation DeathOrc  -> Kemudian menjalakan spawn darah 
     * Namun harus dimasukan ke dalam logic AI agar bisa berjalan
    */
    [CreateAssetMenu(menuName = "Battle/AI Condition/Active After Animation Finished", fileName = "AI_Condition_ActiveAfterAnimationFinished_")]

    public class AIConditionActiveAfterAnimationFinished : AICondition
    {
        [SerializeField] private bool dontRemoveLogiscAfterFulfilled;
        [SerializeField] private List<AILogic> logics;
        private Enemy enemy;
        
        public override void Setup()
        {
            
        }

        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
            // Caches the first enemy seen; Reset uses this cached enemy, so Fulfilled must run
            // before Reset.
            if (enemy == null)
            {
                enemy = _enemy;
            }

            if (logics == null || logics.Count == 0)
            {
                return false;
            }

            var result = true;
            
            // With A and B listed and only A(Clone) present, B fails the lookup and the result is
            // false.
            for (var index = 0; index < logics.Count; index++)
            {
                var mLogic = logics[index];

                if (_enemy.battleAI.LogicNameContains(mLogic.name + "(Clone)")) continue;
                result = false;
                break;
            }

            return result;
        }

        public override void Reset()
        {
            if (dontRemoveLogiscAfterFulfilled) return;
            
            for (var index = 0; index < logics.Count; index++)
            {
                var mLogic = logics[index];
        
                // Removes only the first listed logic that is found, then returns, so each Reset
                // removes at most one.
                if (!enemy.battleAI.LogicNameContains(mLogic.name + "(Clone)")) continue;
                enemy.battleAI.RemoveTriggerLogic(mLogic);
                return;
            }
        }
    }
}
