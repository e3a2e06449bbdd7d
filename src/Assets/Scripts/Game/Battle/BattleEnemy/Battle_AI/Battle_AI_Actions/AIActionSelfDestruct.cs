/*
 * Death sequence that blinks and shakes the enemy, then explodes it. Setup disables the collider,
 * turns the overlay on, starts the shake and registers the current logic with AddTriggeredLogic.
 * Run keeps the enemy still and toggles the overlay at a shrinking interval. Reset spawns the
 * explosion and the loot, records the id with BattleManager.ADD_LOG_MONSTER, stops the effects,
 * updates the per-day status and returns the enemy to its pool.
 */
using UnityEngine;
using GlobalEnum;


namespace ChemistBattleAI
{
    [CreateAssetMenuAttribute(menuName = StaticText.BATTLE_AI_ACTION + "Self-Destruct", fileName = StaticText.ASSET_AI_ACTION + "Self-Destruct_")]
    public class AIActionSelfDestruct : AIActionDied
    {
        public float velocityBlink = 0.1f;
        public float maxDurBlink = 0.2f;

        [SerializeField] private ExplosionID explosionID;
        [SerializeField] private Vector3 offsetPositionExplosion;
        private float t;

        private bool isOverlayActive;
        private float tempDurBlink;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
        }

        public override void Setup()
        {
            base.Setup();
            enemy.SetCollider(false);

            isOverlayActive = true;
            tempDurBlink = maxDurBlink;
            enemy.characterOverlay.IsActive(isOverlayActive, isOverlayActive);
            enemy.enemyShake.ShakeActived(true, 30f, 1f, true, 1.8f, 80f, 2f);
            enemy.battleAI.AddTriggeredLogic(enemy.battleAI.CurrentAILogic);
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            t += Time.deltaTime;

            if (t > tempDurBlink)
            {
                // Each toggle shortens the next interval by velocityBlink. With the defaults 0.2
                // and 0.1, the first toggle waits 0.2 s and the next 0.1 s; from then on the
                // interval is 0 or below, so the overlay flips every frame.
                tempDurBlink -= velocityBlink;
                isOverlayActive = !isOverlayActive;
                enemy.characterOverlay.IsActive(isOverlayActive, isOverlayActive);
                t = 0;
            }
            Move(Vector2.zero);
        }

        public override void Reset()
        {
            if (explosionID != ExplosionID.NONE)
            {
                BattleController.Instance.explosionPoolingController.SpawnExplosion(CharacterIDEnum.CharacterType.ENEMY, explosionID, enemy.POSITION + offsetPositionExplosion);
            }

            if(enemy.barUI != null)
            {
                enemy.barUI.Reset();
            }

            if (enemy.Loots != null)
            {
                foreach (var item in enemy.Loots)
                {
                    // Each loot entry spawns Value drops of its item at the enemy's position, so a
                    // Value of 3 gives three drops.
                    for (int i = 0; i < item.Value; i++)
                    {
                        BattleController.Instance.lootDropPoolingController.SpawnLootDrop(item.Key.GetItemID, enemy.POSITION);
                    }
                }
            }

            BattleManager.ADD_LOG_MONSTER(enemy.GetID);

            enemy.enemyShake.ShakeActived(false, 0, 0, false, 0, 0, 0);
            TempData_ENEMY_PerDay.Instance.UpdateStatusEnemyPerDay(enemy.FIELD_ID, enemy);
            enemy.characterOverlay.IsActive(false, false);
            // Returning the enemy to the pool comes last, after every step that reads its
            // position, id or components.
            BattleController.Instance.enemyPoolingController.ResetUnusedObject(enemy);
        }
    }
}
