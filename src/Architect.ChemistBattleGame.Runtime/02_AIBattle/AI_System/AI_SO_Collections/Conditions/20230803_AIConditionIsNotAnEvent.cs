/*
 * True while ChemistEventManager.ON_EVENT is false, so the condition fails for as long as an event
 * runs; both characters are ignored and no state is kept.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName ="Battle/AI Condition/Is On Event" , fileName = "AI_Condition_Is_On_Event")]

    public class AIConditionIsNotAnEvent : AICondition
    {
        public override void Setup()
        {
            
        }

        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
            return !ChemistEventManager.ON_EVENT;
        }

        public override void Reset()
        {
            
        }
    }
}
