/*
 * Stops the saved sound effect on Setup, keeps the enemy still, and plays the sound again in
 * Reset. On the first Run it sets the facing once. An enemy to the right of the player keeps its
 * current direction; otherwise it gets Direction value 3. isShow is cleared only by Reset.
 */
using UnityEngine;

namespace ChemistBattleAI {
    [CreateAssetMenu(menuName = "Battle/AI Action/HitFly1", fileName = "AI_Action_HitFly1")]
    public class AIActionHittedFly1 : AIAction {
        bool isShow;
        public AudioEnum.SFXID sfxID;
        public override void Init(Enemy _enemy) {
            base.Init(_enemy);
        }

        public override void Setup() {
            base.Setup();
            Chemist_SFX.STOP_SFX_SAVED(sfxID, enemy.gameObject);
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player) {
            Move(Vector2.zero);
            if (!isShow) {
                isShow = true;
                GlobalEnum.Direction dir = (GlobalEnum.Direction)(_enemy.POSITION.x > _player.POSITION.x ? (int)_enemy.CurrentDirection : 3);
                enemy.SetDirection(dir);
            }
        }
        public override void Reset() {
            isShow = false;
            Chemist_SFX.PLAY_SFX_SAVED(sfxID, enemy.gameObject);
        }
    }
}
