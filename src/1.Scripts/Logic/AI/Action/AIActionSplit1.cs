/*
 * Holds a slime-style enemy in place while it shakes and flashes, then on Reset finishes it off
 * and splits it into smaller enemies. Setup turns on the overlay, knocks the enemy back from the
 * player and starts a shake. Reset then runs the death steps: loot drops, kill log, bar reset and
 * the per-day kill count. After those it spawns children from spawnWhenDied at the saved position,
 * stops the effects, plays the splitting sound and returns the enemy to its pool.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Split1", fileName = "AI_Action_Split1")]
    public class AIActionSplit1 : AIAction
    {
        /// <summary>
        /// Monster IDs of the children. Only a leading part of the list is used, in list order.
        /// </summary>
        public List<MonsterEnum.MonsterID> spawnWhenDied;
        private Vector3 position;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
        }

        public override void Setup()
        {
            base.Setup();

            enemy.characterOverlay.IsActive(true, true);
            // 150 / 30 is integer division and evaluates to 5.
            enemy.KnockBack(150 / 30, PlayerCharacter.Instance.POSITION, enemy.POSITION);
            enemy.enemyShake.ShakeActived(true, 30, 1, true, 1f, 60f, 1f);
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            Move(Vector2.zero);
        }

        public override void Reset()
        {
            if (enemy.Loots != null)
            {
                // Each loot entry maps an item to a count, and one drop is spawned per unit of
                // that count.
                foreach (KeyValuePair<ItemIDData, int> loot in enemy.Loots)
                {
                    for (int i = 0; i < loot.Value; i++)
                    {
                        BattleController.Instance.lootDropPoolingController.SpawnLootDrop(loot.Key.GetItemID,
                            enemy.POSITION);
                    }
                }
            }

            BattleManager.ADD_LOG_MONSTER(enemy.GetID);

            if (enemy.barUI != null)
            {
                enemy.barUI.Reset();
            }

            // UPDATE TOTAL MONSTER KILLED PER DAY
            TempData_ENEMY_PerDay.Instance.UpdateStatusEnemyPerDay(enemy.FIELD_ID, enemy);
            // The position is saved before the enemy is returned to the pool at the end of Reset,
            // and all children spawn at that point.
            position = new Vector3(enemy.POSITION.x, enemy.POSITION.y, enemy.POSITION.z);

            if (spawnWhenDied != null && spawnWhenDied.Count > 0)
            {
                // Random.Range with ints excludes its upper bound. With five IDs this gives 2, 3
                // or 4, and the loop then spawns the first that many entries, passing the loop
                // index j as the last argument.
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
            Chemist_SFX.PLAY_SFX_ATTACHED(AudioEnum.SFXID.SFX_Enemy_Slime_Splitting, PlayerCharacter.Instance.gameObject);
            // Returning the enemy to the pool comes last because every step above still reads its
            // position, ID and field.
            BattleController.Instance.enemyPoolingController.ResetUnusedObject(enemy);
        }
    }
}
