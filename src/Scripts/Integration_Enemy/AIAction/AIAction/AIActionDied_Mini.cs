/*
 * Death step for a small enemy. Setup turns the overlay on and calls KnockBack with 5 whatever
 * UseKnockBack says. The first Run after Init or Reset makes one more KnockBack call with 1, only
 * when UseKnockBack is set. Reset detaches and resets the bar UI, drops loot, plays the death
 * particle and sound, logs the kill, hides the overlay and hands the enemy to the mini pool.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Died_Mini", fileName = "AI_Action_Died_Global_Mini")]
    public class AIActionDied_Mini : AIAction
    {
        public GlobalEnum.ParticleID particleDeath;
        /// <summary>
        /// Guards the one-time call in Run. Init and Reset clear it, so a pooled enemy gets the
        /// call again on its next death.
        /// </summary>
        private bool firstTime;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
            firstTime = false;
        }

        public override void Setup()
        {
            base.Setup();
            enemy.characterOverlay.IsActive(true, true);
            enemy.KnockBack(5f, PlayerCharacter.Instance.POSITION, enemy.POSITION);
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            if (!firstTime)
            {
                firstTime = true;
                if (enemy.UseKnockBack)
                    enemy.KnockBack(1, _player.transform.position, _enemy.transform.position);
            }
        }

        public override void Reset()
        {
            if (enemy.barUI != null)
            {
                enemy.barUI.Reset();
                enemy.SetBarUIObject(null);
            }

            firstTime = false;

            if (enemy.Loots != null)
            {
                // The value is a drop count per item, so a value of 2 spawns two drops at the same
                // position.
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
            enemy.characterOverlay.IsActive(false, false);
            BattleController.Instance.enemyPoolingController.ResetUnusedObject_Mini(enemy);
        }
    }
}
