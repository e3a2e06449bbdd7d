/*
 * Fade-in for a returning enemy: it stands still while alpha and shadow scale follow curveShow
 * over the current AI logic's animation duration. Reset forces full alpha and turns the collider
 * on.
 */
using UnityEngine;
using GlobalEnum;

namespace ChemistBattleAI
{
    [CreateAssetMenuAttribute(menuName = StaticText.BATTLE_AI_ACTION + "Reappear", fileName = StaticText.ASSET_AI_ACTION + "Reappear_")]
    public class AIActionReappear : AIAction
    {
        public AnimationCurve curveShow;

        private float dur;
        private float t;

        private Vector3 defScale;
        private Vector3 tarScale;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
        }

        public override void Setup()
        {
            base.Setup();
            t = 0;

            dur = enemy.battleAI.CurrentAILogic.GetAnimation.duration;

            defScale = Vector3.zero;
            tarScale = enemy.Data.sizeShadow;
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            Move(Vector2.zero);
            t += Time.deltaTime;
            // Example: dur 0.5 and t 0.25 evaluate the curve at 0.5 for both alpha and shadow
            // scale. Once t reaches dur, updates stop and the last frame's values stay until
            // Reset; a dur of 0 skips them entirely.
            if (t < dur)
            {
                enemy.enemyAnimation.SetAlpha(curveShow.Evaluate(t / dur));

                enemy.Shadow.localScale = Vector3.Lerp(defScale, tarScale, curveShow.Evaluate(t / dur));
            }
        }

        public override void Reset()
        {
            enemy.enemyAnimation.SetAlpha(1f);
            enemy.SetCollider(true);
        }
    }
}
