using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Condition/Once Triggered", fileName = "AI_Condition_OnceTriggered")]

    // AI Condition yang akan hanya aktif satu kali dalam perjalanan
    // Contoh -> NPC Micheal terkejut hanya ketika MC mendekati dia, selanjutnya jika MC mendekati dia lagi, tidak akan terkejut
    public class AIConditionOnceTriggered : AICondition
    {
        private int total = 1; // total yang diharapkan 
        private bool isHasTriggered;
        private int current; // Jumlahnya sampai saat ini
        
        public override void Setup()
        {
            isHasTriggered = false;
        }

        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
            if (_player.IS_DIED || _player.IsColliderEnable == false)
            {
                return false;
            }
            
            return isHasTriggered == false;
        }

        /// <summary>
        /// Each Reset counts one use, and once current reaches total (1), Fulfilled stays false.
        /// Setup clears the flag but not current, so the next Reset latches it again straight away.
        /// </summary>
        public override void Reset()
        {
            current += 1;

            if (current >= total)
            {
                isHasTriggered = true;
            }
        }
    }
}
