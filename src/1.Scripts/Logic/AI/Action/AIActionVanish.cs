/*
 * Fades the enemy out and makes it untouchable over the length of its current animation. Setup
 * reads that animation's duration, saves the shadow's scale as the full size and turns the
 * collider off. Run evaluates curveHide at the elapsed fraction. The same value sets the sprite's
 * alpha and blends the shadow between zero and its saved scale. Reset leaves the enemy fully
 * transparent with no shadow.
 */
using DG.Tweening;
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Vanish", fileName = "AI_Action_Vanish_")]
    public class AIActionVanish : AIAction
    {
        public AnimationCurve curveHide;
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
            // The fade is tied to the animation that is playing when the action starts, so both
            // end together.
            dur = enemy.battleAI.CurrentAILogic.GetAnimation.duration;

            // The scale at the start is the full-size end of the blend. defScale (zero) is the
            // other end.
            tarScale = new Vector3(enemy.Shadow.localScale.x, enemy.Shadow.localScale.y, enemy.Shadow.localScale.z);
            defScale = Vector3.zero;
            
            enemy.SetCollider(false);
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            Move(Vector2.zero);
            t += Time.deltaTime;
            // Updates stop once the duration is reached, so the last values set are those from the
            // last frame before dur.
            if (t < dur)
            {
                enemy.enemyAnimation.SetAlpha(curveHide.Evaluate(t / dur));
                // A curve falling from 1 to 0 fades the sprite out and shrinks the shadow
                // together, since both read the same value.
                enemy.Shadow.localScale = Vector3.Lerp(defScale, tarScale, curveHide.Evaluate(t / dur));
            }
        }

        public override void Reset()
        {
            enemy.Shadow.localScale = defScale;
            enemy.enemyAnimation.SetAlpha(0f);
        }
    }
}
