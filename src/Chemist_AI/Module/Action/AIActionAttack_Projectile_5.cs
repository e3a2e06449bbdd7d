/*
 * Fires single projectiles at a list of animation frames, each in a random direction within the
 * arc between the two neighbouring directions of the enemy's facing. Setup turns the enemy toward
 * the player and captures that facing. Run fires at most one projectile per call, working through
 * the frame list in order, and Reset re-arms every entry. Init sizes the flag list from
 * listIndexFrameToSpawn, so that list has to be filled before Init runs.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Attack Projectile 5", fileName = "AI_Action_Attack_Projectile_5")]
    public class AIActionAttack_Projectile_5 : AIAction
    {
        public GlobalEnum.BulletID projectileID;
        public List<int> listIndexFrameToSpawn;

        /// <summary>
        /// Parallel to listIndexFrameToSpawn, with one flag per entry. It is built once in Init, so
        /// entries added to the frame list later get no flag and are never fired.
        /// </summary>
        private List<bool> isFinishSpawnAProjectileList;
        public Vector2 offsetTop;
        public Vector2 offsetRight;
        public Vector2 offsetBottom;
        public Vector2 offsetLeft;

        private Vector3 currentOffset;
        private GlobalEnum.Direction currentDir;


        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);

            isFinishSpawnAProjectileList = new List<bool>();
            for (int i = 0; i < listIndexFrameToSpawn.Count; i++)
            {
                isFinishSpawnAProjectileList.Add(false);
            }

        }

        public override void Setup()
        {
            base.Setup();

            // Angle in degrees from the enemy toward the player, in the range -180 to 180; a
            // player straight above gives 90.
            float angle = Mathf.Atan2(PlayerCharacter.Instance.POSITION.y - enemy.POSITION.y, PlayerCharacter.Instance.POSITION.x - enemy.POSITION.x) * 180 / Mathf.PI;
            dir = DegreeToVector2(angle);
            SetDirection(dir);
            currentDir = enemy.CurrentDirection;
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            for (int i = 0; i < isFinishSpawnAProjectileList.Count; i++)
            {
                if (isFinishSpawnAProjectileList[i]) continue;
                
                // Stops at the first unfired entry whose frame is not current, so a later entry
                // cannot fire before an earlier one; the list is expected in ascending frame
                // order.
                if (enemy.IndexFrameAnimation != listIndexFrameToSpawn[i]) break;
                
                isFinishSpawnAProjectileList[i] = true;
                SpawnProjectile();
                return;
            }
 
        }

        private void SpawnProjectile()
        {
            // Diagonal facings have no case, so currentOffset keeps the value left from the
            // previous spawn, or zero before the first.
            switch (currentDir)
            {
                case GlobalEnum.Direction.Top:
                    currentOffset = offsetTop;
                    break;

                case GlobalEnum.Direction.Right:
                    currentOffset = offsetRight;
                    break;

                case GlobalEnum.Direction.Bottom:
                    currentOffset = offsetBottom;
                    break;

                case GlobalEnum.Direction.Left:
                    currentOffset = offsetLeft;
                    break;
            }

            var neighborDirection = FungsiJagat.GetNeighborDirection(currentDir);

            float angle_0 = FungsiJagat.GetAngleFromDirection(neighborDirection[1]);
            float angle_1 = FungsiJagat.GetAngleFromDirection(neighborDirection[0]);

            // Only the Right facing adds a full turn to the end angle before the random pick; the
            // other facings use the two angles as returned.
            if (currentDir == GlobalEnum.Direction.Right)
            {
                angle_1 += 360;
            }

            Vector2 randVector = FungsiJagat.GetVectorRandomBetweenDegress(angle_0, angle_1);

            BattleController.Instance.bulletPoolingController.SpawnBullet(CharacterIDEnum.CharacterType.ENEMY, projectileID, enemy.POSITION + currentOffset, GlobalEnum.Direction.None, randVector);

        }

        public override void Reset()
        {
            for (int i = 0; i < isFinishSpawnAProjectileList.Count; i++)
            {
                isFinishSpawnAProjectileList[i] = false;
            }
        }
    }
}
