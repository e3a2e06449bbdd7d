/*
 * Looks up the enemy's CharacterTrackLog component on every call and is true while its isStuck
 * flag is false, so the enemy must carry that component.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Condition/Not Stuck", fileName = "AI_Condition_Not_Stuck")]

    public class AIConditionNotStuck : AICondition
    {
        public override void Setup()
        {
            
        }

        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
        
            var mTrackLog = _enemy.GetComponent<CharacterTrackLog>();
            return mTrackLog.isStuck == false;
        }

        public override void Reset()
        {
            
        }
    }
}
