/*
 * Death step for a quest enemy. Setup turns the character overlay on and, when UseKnockBack is
 * set, calls KnockBack with 5 and the player's and enemy's positions, and Run asks Move for zero
 * movement. All death effects happen in Reset: it drops loot, plays the death particle and sound,
 * logs the kill, clears the enemy's quest data, hides the overlay and bar, updates the per-day
 * status and returns the enemy to the pool.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/DiedQuest", fileName = "AI_Action_Died_Quest")]
    public class AIActionDiedQuest : AIAction
    {
        public GlobalEnum.ParticleID particleDeath;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
        }

        public override void Setup()
        {
            base.Setup();
            enemy.characterOverlay.IsActive(true, true);
            if (enemy.UseKnockBack)
                enemy.KnockBack(5f, PlayerCharacter.Instance.POSITION, enemy.POSITION);
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            Move(Vector2.zero);
        }

        public override void Reset()
        {
            if (enemy.Loots != null)
            {
                // Each entry's value is a count: a value of 3 spawns three drops at the enemy's
                // position, and a value of zero or less spawns none.
                foreach (KeyValuePair<ItemIDData, int> loot in enemy.Loots)
                {
                    for (int i = 0; i < loot.Value; i++)
                    {
                        BattleController.Instance.lootDropPoolingController.SpawnLootDrop(loot.Key.GetItemID, enemy.POSITION);
                    }
                }
            }

            BattleController.Instance.particlePoolingController.SpawnParticle(particleDeath, enemy.POSITION, Vector2.zero, Vector2.zero);
            Chemist_SFX.PLAY_SFX_ATTACHED(AudioEnum.SFXID.SFX_Splash_MonsterSmoke, PlayerCharacter.Instance.gameObject);
            BattleManager.ADD_LOG_MONSTER(enemy.GetID);
            BattleManager.RemoveEnemyQuestData(enemy.GetID);

            enemy.characterOverlay.IsActive(false, false);
            if (enemy.barUI != null)
                enemy.barUI.Reset();

            TempData_ENEMY_PerDay.Instance.UpdateStatusEnemyPerDay(enemy.FIELD_ID, enemy);
            // Comes last, so every step above still reads the enemy's position and fields before
            // it goes back to the pool.
            BattleController.Instance.enemyPoolingController.ResetUnusedObject(enemy);
        }
    }
}
