/*
 * Base for ScriptableObject AI conditions: subclasses implement Setup, Fulfilled and Reset for an
 * enemy and player pair, and share IsPlayerOutsideArea, which asks FieldCheckerManager whether the
 * player lies outside the enemy's field.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    public abstract class AICondition : ScriptableObject
    {
        public abstract void Setup();

        public abstract bool Fulfilled(Enemy _enemy, PlayerCharacter _player);

        public abstract void Reset();

        protected bool IsPlayerOutsideArea(Enemy _enemy, PlayerCharacter _player)
        {
            return FieldCheckerManager.IS_OUTSIDE(_enemy.FIELD_ID, _player.POSITION);
        }
        
        public virtual bool IsFullFilled(MainCharacter char1, MainCharacter char2)
        {
            return true;
        }
    }
}
