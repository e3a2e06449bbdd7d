/*
 * Fires enemy bullets upward from the enemy at chosen animation frames. Setup loads the first
 * frame number from listIndex, and Run compares it with the enemy's current animation frame on
 * each tick. When the frames match, one bullet spawns and a flag blocks repeats while that frame
 * lasts. Once the animation leaves the frame, the next entry becomes the target. Reset moves the
 * sequence back to the first entry.
 */
using Spine;
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Stone Rain", fileName = "AI_Action_Attack_StoneRain")]
    public class AIActionStoneRain : AIAction
    {
        [SerializeField] private GlobalEnum.BulletID bulletID;
        
        /// <summary>
        /// Animation frame numbers at which to fire, in order. Setup and Reset read entry 0, so the
        /// list needs at least one entry.
        /// </summary>
        [SerializeField]
        private System.Collections.Generic.List<int> listIndex;

        /// <summary>
        /// Added to the enemy position to place each bullet.
        /// </summary>
        [SerializeField] private Vector3 currentOffset;

        /// <summary>
        /// Set after the bullet for the current target frame has spawned, and cleared when the
        /// target advances.
        /// </summary>
        private bool isFinishSpawnAProjectile;
        private int indexFrameToSpawn;
        private int counter;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
            isFinishSpawnAProjectile = false;
        }

        public override void Setup()
        {
            base.Setup();
            counter = 0;
            indexFrameToSpawn = listIndex[counter];
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            Move(Vector2.zero);
            if (enemy.IndexFrameAnimation == indexFrameToSpawn)
            {
                // The flag allows only one bullet per visit to the target frame, even when Run is
                // called several times while the frame stays the same.
                if (!isFinishSpawnAProjectile)
                {
                    SpawnProjectile();
                }

                isFinishSpawnAProjectile = true;
            }
            else
            {
                if (isFinishSpawnAProjectile)
                {
                    counter++;
                    // The counter is held at the last entry, so after the list runs out the last
                    // frame fires each time the animation reaches it. With {3, 7}: fire at frame
                    // 3, then target 7, fire at 7, and the target stays 7.
                    counter = counter >= listIndex.Count ? counter - 1 : counter;
                    indexFrameToSpawn = listIndex[counter];
                    isFinishSpawnAProjectile = false;
                }
            }
        }

        private void SpawnProjectile()
        {
            BattleController.Instance.bulletPoolingController.SpawnBullet(CharacterIDEnum.CharacterType.ENEMY,bulletID, enemy.POSITION + currentOffset, GlobalEnum.Direction.Top);
        }

        public override void Reset()
        {
            isFinishSpawnAProjectile = false;
            counter = 0;
            indexFrameToSpawn = listIndex[counter];
        }
    }
}
