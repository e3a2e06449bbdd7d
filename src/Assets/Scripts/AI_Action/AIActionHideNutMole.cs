/*
 * Holds the enemy still and, once the animation reaches indexFrameToHide, moves its GameObject to
 * the helper layer. isFinishHide limits this to once per Setup or Reset, and nothing here moves
 * the layer back.
 */
using UnityEngine;

namespace ChemistBattleAI {
    [CreateAssetMenu(menuName = "Battle/AI Action/Hide", fileName = "AI_Action_Hide_")]
    public class AIActionHideNutMole : AIAction {
        [SerializeField]
        int indexFrameToHide;

        bool isFinishHide;

        public override void Init(Enemy _enemy) {
            base.Init(_enemy);
        }

        public override void Setup() {
            base.Setup();
            isFinishHide = false;
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player) {
            Move(Vector2.zero);
            if (_enemy.IndexFrameAnimation == indexFrameToHide && !isFinishHide) {
                isFinishHide = true;
                _enemy.gameObject.layer = LayerMask.NameToLayer(StaticText.LAYER_HELPER);
            }
        }

        public override void Reset() {
            isFinishHide = false;
        }
    }
}
