/*
 * Runs a two-phase projectile pattern timed by the enemy's animation frame. When the animation
 * reaches indexFrameToSpawn_1, four bullets go out one per delaySpawn interval at the Top, Right,
 * Bottom and Left offsets, each given its direction enum. When it reaches indexFrameToSpawn_2,
 * four more go out along the diagonals, each given as a vector. Both phases share counter and
 * tempDelaySpawn. Start and finish flags let each phase run once until Reset.
 */
using UnityEngine;

namespace ChemistBattleAI {
    [CreateAssetMenu(menuName = "Battle/AI Action/Attack Projectile Spinning", fileName = "AI_Action_Attack_Projectile_Spinning")]
    public class AIActionAttack_ProjectileSpinning : AIAction {
        [SerializeField]
        GlobalEnum.BulletID projectileID;
        [SerializeField]
        float delaySpawn;

        [Header("Spawn Projectile 1")]
        [SerializeField]
        int indexFrameToSpawn_1;
        [SerializeField]
        Vector2 offsetTop_1;
        [SerializeField]
        Vector2 offsetRight_1;
        [SerializeField]
        Vector2 offsetBottom_1;
        [SerializeField]
        Vector2 offsetLeft_1;

        [Header("Spawn Projectile 2")]
        [SerializeField]
        int indexFrameToSpawn_2;
        [SerializeField]
        Vector2 offsetTop_2;
        [SerializeField]
        Vector2 offsetRight_2;
        [SerializeField]
        Vector2 offsetBottom_2;
        [SerializeField]
        Vector2 offsetLeft_2;

        /// <summary>
        /// A start flag latches when its trigger frame is seen, so the phase keeps running after
        /// the animation moves past that frame. The finish flags stop the phase after its fourth
        /// bullet.
        /// </summary>
        bool isStartSpawnAProjectile_1;
        bool isStartSpawnAProjectile_2;
        bool isFinishSpawnAProjectile_1;
        bool isFinishSpawnAProjectile_2;
        float tempDelaySpawn;
        int counter;
        GlobalEnum.Direction currentDir;
        Vector3 currentOffset;

        public override void Init(Enemy _enemy) {
            base.Init(_enemy);
            // Calling Reset here makes the flags and timer start cleared.
            Reset();
        }

        public override void Setup() {
            base.Setup();
            // Restores the timer and counter but not the phase flags; only Reset clears those.
            tempDelaySpawn = delaySpawn;
            counter = 0;
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player) {
            if (enemy.IndexFrameAnimation == indexFrameToSpawn_1 && !isStartSpawnAProjectile_1) {
                isStartSpawnAProjectile_1 = true;
            }

            if (isStartSpawnAProjectile_1 && !isFinishSpawnAProjectile_1) {
                SpawnProjectile_1();
            }

            if (enemy.IndexFrameAnimation == indexFrameToSpawn_2 && !isStartSpawnAProjectile_2) {
                // Restarts the shared counter and timer. If phase 1 is still running, both methods
                // advance the same counter and timer from here.
                tempDelaySpawn = delaySpawn;
                counter = 0;
                isStartSpawnAProjectile_2 = true;
            }

            if (isStartSpawnAProjectile_2 && !isFinishSpawnAProjectile_2) {
                SpawnProjectile_2();
            }
        }

        void SpawnProjectile_1() {
            // The timer must drop below zero, not just reach it. With delaySpawn 0.1 and 0.02 s
            // ticks it reads 0.08, 0.06, 0.04, 0.02, about 0, then negative. The first bullet
            // comes on the fifth or sixth tick, depending on rounding, and the four bullets span
            // roughly 4 × delaySpawn.
            tempDelaySpawn -= Time.deltaTime;
            if (tempDelaySpawn < 0 && counter < 4) {
                counter += 1;
                tempDelaySpawn = delaySpawn;
                // counter values 1 to 4 select Top, Right, Bottom, Left and the matching offset.
                switch (counter) {
                    case 1: // Top
                        currentOffset = offsetTop_1;
                        currentDir = GlobalEnum.Direction.Top;
                        break;
                    case 2: // Right
                        currentOffset = offsetRight_1;
                        currentDir = GlobalEnum.Direction.Right;
                        break;
                    case 3: // Bottom
                        currentOffset = offsetBottom_1;
                        currentDir = GlobalEnum.Direction.Bottom;
                        break;
                    case 4: // Left
                        currentOffset = offsetLeft_1;
                        currentDir = GlobalEnum.Direction.Left;
                        break;
                }

                BattleController.Instance.bulletPoolingController
                    .SpawnBullet(CharacterIDEnum.CharacterType.ENEMY, projectileID, enemy.POSITION + currentOffset, currentDir, Vector2.zero, true);

                // Marks the phase finished. The counter < 4 check also blocks a fifth bullet.
                if (counter == 4) {
                    isFinishSpawnAProjectile_1 = true;
                }
            }
        }

        void SpawnProjectile_2() {
            tempDelaySpawn -= Time.deltaTime;
            if (tempDelaySpawn < 0 && counter < 4) {
                counter += 1;
                tempDelaySpawn = delaySpawn;
                // The diagonals reuse the four offset fields in order: offsetTop_2 with TopRight,
                // offsetRight_2 with RightBottom, and so on.
                switch (counter) {
                    case 1: // TopRight
                        currentOffset = offsetTop_2;
                        currentDir = GlobalEnum.Direction.TopRight;
                        break;
                    case 2: // RightBottom
                        currentOffset = offsetRight_2;
                        currentDir = GlobalEnum.Direction.RightBottom;
                        break;
                    case 3: // BottomLeft
                        currentOffset = offsetBottom_2;
                        currentDir = GlobalEnum.Direction.BottomLeft;
                        break;
                    case 4: // LeftTop
                        currentOffset = offsetLeft_2;
                        currentDir = GlobalEnum.Direction.LeftTop;
                        break;
                }

                // Unlike phase 1, this passes Direction.None and gives the heading as a vector
                // from GetVectorFromDirection.
                BattleController.Instance.bulletPoolingController
                    .SpawnBullet(CharacterIDEnum.CharacterType.ENEMY, projectileID, enemy.POSITION + currentOffset, 
                    GlobalEnum.Direction.None, FungsiJagat.GetVectorFromDirection(currentDir), true);

                if (counter == 4) {
                    isFinishSpawnAProjectile_2 = true;
                }
            }
        }


        /// <summary>
        /// Returns both phases to not started so the pattern can run again.
        /// </summary>
        public override void Reset() {
            counter = 0;
            tempDelaySpawn = delaySpawn;
            isStartSpawnAProjectile_1 = isStartSpawnAProjectile_2 = false;
            isFinishSpawnAProjectile_1 = isFinishSpawnAProjectile_2 = false;
        }
    }
}
