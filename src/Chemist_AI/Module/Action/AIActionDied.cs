/*
 * Setup activates the overlay and, when the enemy uses knockback, calls KnockBack with 5 and the
 * player and enemy positions. Run holds the enemy still. Reset does all the teardown: it spawns
 * loot and a death particle, plays a sound, logs the kill, stops any looping sound, resets the bar
 * UI, updates the per-day record, and finally returns the enemy to its pool.
 */
using System;
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Died", fileName = "AI_Action_Died_Global")]
    public class AIActionDied : AIAction
    {
        public GlobalEnum.ParticleID particleDeath;
        public AudioEnum.SFXID sfxLoop;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
        }

        public override void Setup()
        {
            base.Setup();
            enemy.characterOverlay.IsActive(true, true);

            if (enemy.UseKnockBack)
            {
                enemy.KnockBack(5, PlayerCharacter.Instance.POSITION, enemy.POSITION);
            }
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            Move(Vector2.zero);
        }

        public override void Reset()
        {   

            // Spawn Drop Loot
            if (enemy.Loots != null)
            {
                // Each entry's Value is a drop count: a Value of 3 spawns three drops of that item
                // at the enemy position, and 0 or less spawns none.
                foreach (var i in enemy.Loots)
                {
                    for (int j = 0; j < i.Value; j++)
                    {
                        BattleController.Instance.lootDropPoolingController.SpawnLootDrop(i.Key.GetItemID, enemy.POSITION);
                    }
                }
            }

            // Death Particle
            BattleController.Instance.particlePoolingController.SpawnParticle(particleDeath, enemy.POSITION);
            
            // Sound
            Chemist_SFX.PLAY_SFX_ATTACHED(AudioEnum.SFXID.SFX_Splash_MonsterSmoke, PlayerCharacter.Instance.gameObject);
            
            // Log the defeated monster
            BattleManager.ADD_LOG_MONSTER(enemy.GetID);
            
            // Disable Weapon Overlay
            enemy.characterOverlay.IsActive(false, false);
            
            // Stop looping sound
            if (sfxLoop != AudioEnum.SFXID.NONE)
            {
                // Also clears enemy.SfxLoop; this only runs when the action has a looping sound
                // configured.
                Chemist_SFX.STOP_SFX_SAVED(sfxLoop, enemy.gameObject);
                enemy.SfxLoop = AudioEnum.SFXID.NONE;
            }
            
            // Reset bar UI
            if (enemy.barUI != null)
            {
                enemy.barUI.Reset();
            }
            
            
            // Update the per-day enemy status and return the enemy to the pool
            TempData_ENEMY_PerDay.Instance.UpdateStatusEnemyPerDay(enemy.FIELD_ID, enemy);
            // Kept last because the steps above read the enemy's position, ID and field ID before
            // it is handed back to the pool.
            BattleController.Instance.enemyPoolingController.ResetUnusedObject(enemy);
            
        }
    }
}
