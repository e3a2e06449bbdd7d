/*
 * On Setup, plays the saved sound effect and records it as the enemy's SfxLoop. Each tick it then
 * keeps the enemy still and faces it along the inherited dir vector.
 */
using UnityEngine;

namespace ChemistBattleAI {
    [CreateAssetMenu(menuName = "Battle/AI Action/SettingFly", fileName = "AI_Action_SettingFly")]
    public class AIActionSettingFly : AIAction {
        public AudioEnum.SFXID sfxID;
        public override void Init(Enemy _enemy) {
            base.Init(_enemy);
        }

        public override void Setup() {
            base.Setup();
            Chemist_SFX.PLAY_SFX_SAVED(sfxID, enemy.gameObject);
            enemy.SfxLoop = sfxID;
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player) {
            Move(Vector2.zero);
            enemy.SetDirection((Vector2)dir);
        }
        public override void Reset() {
        }
    }
}
