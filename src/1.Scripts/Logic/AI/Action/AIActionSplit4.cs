/*
 * Makes an enemy blink with a speeding-up flash and shake, then on Reset explodes and splits it
 * into smaller enemies. Setup loads the charge colours into the overlay, turns it on and starts a
 * stronger shake than the plain split. Run toggles the overlay on a shrinking interval. Reset does
 * the death work: it spawns an optional explosion, logs the kill, resets the bar, updates the
 * per-day count, spawns children at the saved position, stops the effects and returns the enemy to
 * the pool. Unlike the plain split, it drops no loot and plays no sound.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Split4", fileName = "AI_Action_Split4")]
    public class AIActionSplit4 : AIAction
    {
        public List<MonsterEnum.MonsterID> spawnWhenDied;
        /// <summary>
        /// Charge colours given to the overlay in Setup and again on every toggle.
        /// </summary>
        public List<Color> color;
        private Vector3 position;
        public GlobalEnum.ExplosionID explosionID;

        /// <summary>
        /// Starting blink interval in seconds.
        /// </summary>
        public float durBlink = 0.1f;
        /// <summary>
        /// Amount the interval shrinks after each toggle.
        /// </summary>
        public float velocityBlink = 0.1f;
        /// <summary>
        /// The interval stops shrinking once it is no longer above this. With the defaults (0.1
        /// start, 0.2 floor) it never shrinks.
        /// </summary>
        public float maxDurBlink = 0.2f;

        private float t;
        private bool isOverlayActive;

        /// <summary>
        /// The current blink interval, reset to durBlink in Setup.
        /// </summary>
        private float tempDurBlink;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
        }

        public override void Setup()
        {
            base.Setup();

            isOverlayActive = true;
            enemy.characterOverlay.ColorCharge = color;
            enemy.characterOverlay.IsActive(isOverlayActive, isOverlayActive);
            enemy.enemyShake.ShakeActived(true, 30, 1, true, 1.8f, 80f, 2f);

            tempDurBlink = durBlink;
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            t += Time.deltaTime;

            // Example: with durBlink 0.6, velocityBlink 0.2 and maxDurBlink 0.3, the toggles come
            // after 0.6 s, then 0.4 s, then every 0.2 s.
            if (t > tempDurBlink)
            {
                if (tempDurBlink > maxDurBlink)
                {
                    tempDurBlink -= velocityBlink;
                }

                isOverlayActive = !isOverlayActive;
                enemy.characterOverlay.IsActive(isOverlayActive, isOverlayActive);
                enemy.characterOverlay.ColorCharge = color;
                t = 0f;
            }

            Move(Vector2.zero);
        }

        public override void Reset()
        {
            // ExplosionID.NONE turns the explosion off for this asset.
            if (explosionID != GlobalEnum.ExplosionID.NONE)
            {
                BattleController.Instance.explosionPoolingController.SpawnExplosion(
                    CharacterIDEnum.CharacterType.ENEMY, explosionID, enemy.POSITION);
            }

            BattleManager.ADD_LOG_MONSTER(enemy.GetID);

            if (enemy.barUI != null)
            {
                enemy.barUI.Reset();
            }

            // UPDATE TOTAL MONSTER KILLED PER DAY
            TempData_ENEMY_PerDay.Instance.UpdateStatusEnemyPerDay(enemy.FIELD_ID, enemy);
            // The position is saved before the enemy is returned to the pool, and all children
            // spawn there.
            position = new Vector3(enemy.POSITION.x, enemy.POSITION.y, enemy.POSITION.z);

            if (spawnWhenDied != null && spawnWhenDied.Count > 0)
            {
                // The int overload excludes the upper bound. With five IDs, 2 to 4 children spawn
                // from the front of the list, each given its loop index j.
                var i = Random.Range(2, spawnWhenDied.Count);
                for (var j = 0; j < i; j++)
                {
                    BattleController.Instance.enemyPoolingController.SpawnEnemyQuick(
                        BattleController.Instance.enemyPoolingController.GetEnemyData(spawnWhenDied[j]),
                        enemy.FIELD_ID, position, j);
                }
            }

            enemy.enemyShake.ShakeActived(false, 0, 0, false, 0f, 0f, 0f);
            enemy.characterOverlay.IsActive(false, false);
            BattleController.Instance.enemyPoolingController.ResetUnusedObject(enemy);
        }
    }
}
