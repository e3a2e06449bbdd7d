/*
 * Death sequence that flashes the main sprite between two colors at a rate set by timeCurve across
 * the current logic's animation duration, then explodes. Run calls base.Run before blinking; Reset
 * applies a status change to the enemy, spawns the explosion at the offset position and then calls
 * base.Reset.
 */
using UnityEngine;
using GlobalEnum;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = StaticText.BATTLE_AI_ACTION + "Self-Destruct3", fileName = StaticText.ASSET_AI_ACTION + "Self-Destruct_3")]
    public class AIActionSelfDestruct3 : AIActionDied
    {
        [SerializeField] private ExplosionID explosionID;
        [SerializeField] private Vector3 offsetPositionExplosion;

        [SerializeField] private Color colorBlink1;
        [SerializeField] private Color colorBlink2;
        [SerializeField] private AnimationCurve timeCurve;
        [SerializeField] private float maxTimeBlink;
        [SerializeField] private float minTimeBlink;
        private float dur;
        private float t;
        private float t2;
        private bool fColor;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
        }

        public override void Setup()
        {
            base.Setup();
            t = 0;
            t2 = 0;
            fColor = false;
            dur = enemy.battleAI.CurrentAILogic.GetAnimation.duration;
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            base.Run(_enemy, _player);
            t += Time.deltaTime;
            t2 += Time.deltaTime;
            // The interval lerps from minTimeBlink to maxTimeBlink by the curve. Example: min
            // 0.05, max 0.3 and a curve value of 0.4 give 0.05 + 0.25 × 0.4 = 0.15 s.
            float tempT = Mathf.Lerp(minTimeBlink, maxTimeBlink, timeCurve.Evaluate(t2 / dur));
            if (t > tempT)
            {
                // fColor starts false, so the first flash uses colorBlink2.
                enemy.enemyAnimation.GetRenderMain.color = fColor ? colorBlink1 : colorBlink2;
                fColor = !fColor;
                t = 0;
            }
        }

        public override void Reset()
        {
            if (enemy != null)
            {
                enemy.characterStatus.ApplyStatus(-10000, 0, 0, 0);
            }

            if (explosionID != ExplosionID.NONE)
            {
                BattleController.Instance.explosionPoolingController.SpawnExplosion(CharacterIDEnum.CharacterType.ENEMY, explosionID, enemy.POSITION + offsetPositionExplosion);
            }
            base.Reset();
        }
    }
}
