using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName ="Battle/AI Condition/Active After Being Touched Wall" , fileName = "AI_Condition_ActiveAfterBeingTouchedWall")]
    // Bakal dipanggil ketika musuh menyentuh tembok untuk menentukan arah pantulan, at least di gunakan waktu PIG mau mengejar player. walaupun knowckback, mereka tetap lanjut mengejar 
    public class AIConditionActiveAfterBeingTouchedWall:AICondition
    {
        public override void Setup()
        {
            
        }

        /// <summary>
        /// Dying also satisfies this, so the logic it gates runs on death even without wall
        /// contact.
        /// </summary>
        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
            return _enemy.IsTouchedWithWall || _enemy.IS_DIED;
        }

        public override void Reset()
        {
            
        }
    }
}
