/*
 * Runs three projectile streams keyed to the enemy's attack animation. Streams 1 and 2 are bursts:
 * once the animation reaches their frame, each fires one projectile per delay interval, stepping
 * through a list of direction vectors until the list is used up. Stream 3 fires a single
 * projectile on an exact frame. Setup aims the enemy at the player and picks the offsets and
 * direction lists for the resulting facing and for level. Run drives all three streams on each
 * call, and Reset re-arms them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Attack Projectile 6", fileName = "AI_Action_Attack_Projectile_6")]
    public class AIActionAttack_Projectile_6 : AIAction
    {
        /// <summary>
        /// Seconds between shots in a burst, counted down with Time.deltaTime. Level 1 uses this
        /// value, and any other level uses delaySpawn_LEVEL2.
        /// </summary>
        [SerializeField] private float delaySpawn_LEVEL1;
        [SerializeField] private float delaySpawn_LEVEL2;


        [Header("Spawn Projectile 1 - Level 1")]
        [SerializeField] private GlobalEnum.BulletID projectileID_1;
        [SerializeField] private int indexFrameToSpawn_1;
        [SerializeField] private Vector2 offsetTop_1;
        [SerializeField] private Vector2 offsetRight_1;
        [SerializeField] private Vector2 offsetBottom_1;
        [SerializeField] private Vector2 offsetLeft_1;
        /// <summary>
        /// Direction vectors fired in list order, one per shot, so the list length is the number of
        /// shots in the burst for that facing.
        /// </summary>
        [SerializeField] private List<Vector2> freeDirTop_1;
        [SerializeField] private List<Vector2> freeDirRight_1;
        [SerializeField] private List<Vector2> freeDirBottom_1;
        [SerializeField] private List<Vector2> freeDirLeft_1;

        [Header("Spawn Projectile 2 - Level 1")]
        [SerializeField] private GlobalEnum.BulletID projectileID_2;
        [SerializeField] private int indexFrameToSpawn_2;
        [SerializeField] private Vector2 offsetTop_2;
        [SerializeField] private Vector2 offsetRight_2;
        [SerializeField] private Vector2 offsetBottom_2;
        [SerializeField] private Vector2 offsetLeft_2;
        [SerializeField] private List<Vector2> freeDirTop_2;
        [SerializeField] private List<Vector2> freeDirRight_2;
        [SerializeField] private List<Vector2> freeDirBottom_2;
        [SerializeField] private List<Vector2> freeDirLeft_2;
        
        [Header("Spawn Projectile 1 - Level 2")]
        [SerializeField] private GlobalEnum.BulletID projectileID_1_Lev2;
        [SerializeField] private List<Vector2> freeDirTop_1_lev2;
        [SerializeField] private List<Vector2> freeDirRight_1_lev2;
        [SerializeField] private List<Vector2> freeDirBottom_1_lev2;
        [SerializeField] private List<Vector2> freeDirLeft_1_lev2;

        [Header("Spawn Projectile 2 - Level 2")]
        [SerializeField] private GlobalEnum.BulletID projectileID_2_Lev2;
        [SerializeField] private List<Vector2> freeDirTop_2_lev2;
        [SerializeField] private List<Vector2> freeDirRight_2_lev2;
        [SerializeField] private List<Vector2> freeDirBottom_2_lev2;
        [SerializeField] private List<Vector2> freeDirLeft_2_lev2;


        [Header("Spawn Projectile 3")]
        [SerializeField] private GlobalEnum.BulletID projectileID_3;
        [SerializeField] private int indexFrameToSpawn_3;
        [SerializeField] private Vector2 offsetTop_3;
        [SerializeField] private Vector2 offsetRight_3;
        [SerializeField] private Vector2 offsetBottom_3;
        [SerializeField] private Vector2 offsetLeft_3;
        /// <summary>
        /// Stream 3 takes one direction per facing rather than a list, since it fires once.
        /// </summary>
        [SerializeField] private Vector2 freeDirTop_3;
        [SerializeField] private Vector2 freeDirRight_3;
        [SerializeField] private Vector2 freeDirBottom_3;
        [SerializeField] private Vector2 freeDirLeft_3;

        [Header("Dummy level")]
        public int level;

        private bool isFinishSpawnAProjectile_1;
        private bool isFinishSpawnAProjectile_2;
        private bool isFinishSpawnAProjectile_3;
        /// <summary>
        /// Scratch ID shared by the three spawn methods. Each assigns it before spawning, so no
        /// value carries over between streams.
        /// </summary>
        private GlobalEnum.BulletID projectileID;
        private int currentIndex;
        /// <summary>
        /// Countdown to the next burst shot. It starts at 0, and a finished burst sets it back to
        /// 0, so the first shot of each burst fires on the first qualifying Run. Neither Setup nor
        /// Reset touches it, so a burst cut off early carries its remaining delay into the next
        /// activation.
        /// </summary>
        private float currentDelaySpawn;
        private int currentIndex_2;
        private float currentDelaySpawn_2;
        private Vector3 currentOffset_1;
        private Vector3 currentOffset_2;
        /// <summary>
        /// Point at the serialized lists chosen in Setup; Init gives them empty lists until Setup
        /// first assigns them.
        /// </summary>
        private List<Vector2> freeDir_1;
        private List<Vector2> freeDir_2;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
            
            isFinishSpawnAProjectile_1 = false;
            isFinishSpawnAProjectile_2 = false;
            isFinishSpawnAProjectile_3 = false;
            freeDir_1 = new List<Vector2>();
            freeDir_2 = new List<Vector2>();
        }

        public override void Setup()
        {
            base.Setup();

            float angle = Mathf.Atan2(PlayerCharacter.Instance.POSITION.y - enemy.POSITION.y, PlayerCharacter.Instance.POSITION.x - enemy.POSITION.x) * 180 / Mathf.PI;
            dir = DegreeToVector2(angle);
            SetDirection(dir);

            // Restarts both bursts from their first direction for the new activation.
            currentIndex = 0;
            currentIndex_2 = 0;
            
            // Pick the offsets and free dir lists for the facing direction
            switch (enemy.CurrentDirection)
            {
                case GlobalEnum.Direction.Top:
                    currentOffset_1 = offsetTop_1;
                    currentOffset_2 = offsetTop_2;
                    freeDir_1 = level == 1 ? freeDirTop_1 : freeDirTop_1_lev2;
                    freeDir_2 = level == 1 ? freeDirTop_2 : freeDirTop_2_lev2;
                    break;

                case GlobalEnum.Direction.Right:
                    currentOffset_1 = offsetRight_1;
                    currentOffset_2 = offsetRight_2;
                    freeDir_1 = level == 1 ? freeDirRight_1 : freeDirRight_1_lev2;
                    freeDir_2 = level == 1 ? freeDirRight_2 : freeDirRight_2_lev2;
                    break;

                case GlobalEnum.Direction.Bottom:
                    currentOffset_1 = offsetBottom_1;
                    currentOffset_2 = offsetBottom_2;
                    freeDir_1 = level is 1 ? freeDirBottom_1 : freeDirBottom_1_lev2;
                    freeDir_2 = level is 1 ? freeDirBottom_2 : freeDirBottom_2_lev2;
                    break;

                case GlobalEnum.Direction.Left:
                    currentOffset_1 = offsetLeft_1;
                    currentOffset_2 = offsetLeft_2;
                    freeDir_1 = level is 1 ? freeDirLeft_1 : freeDirLeft_1_lev2;
                    freeDir_2 = level is 1 ? freeDirLeft_2 : freeDirLeft_2_lev2;
                    break;

                // Diagonal facings assign nothing, so the offsets and direction lists keep
                // whatever the previous Setup or Init left.
                case GlobalEnum.Direction.TopRight:
                    break;
                case GlobalEnum.Direction.RightBottom:
                    break;
                case GlobalEnum.Direction.BottomLeft:
                    break;
                default:
                    break;
            }

            
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            // Uses >= rather than == because a burst spans many frames: once the start frame is
            // reached, the stream keeps being driven on each Run until its flag is set. Stream 3
            // fires once, so it matches the exact frame.
            if (enemy.IndexFrameAnimation >= indexFrameToSpawn_1 && !isFinishSpawnAProjectile_1)
            {
                SpawnProjectile_1(_enemy);
            }
            if (enemy.IndexFrameAnimation >= indexFrameToSpawn_2 && !isFinishSpawnAProjectile_2)
            {
                SpawnProjectile_2(_enemy);
            }
            if (enemy.IndexFrameAnimation == indexFrameToSpawn_3 && !isFinishSpawnAProjectile_3)
            {
                isFinishSpawnAProjectile_3 = true;
                SpawnProjectile_3(_enemy);
            }
        }

        private void SpawnProjectile_1(Enemy _enemy)
        {
            projectileID = level == 1 ? projectileID_1 : projectileID_1_Lev2;


            // Example: a delay of 0.2 s and a three-entry list at 60 fps. The first qualifying Run
            // drives the counter below 0 and fires entry 0. About 12 Runs later entry 1 fires,
            // about 12 after that entry 2 fires, and the burst ends. There is at most one shot per
            // Run, so a delay shorter than a frame still gives one shot per frame.
            currentDelaySpawn -= Time.deltaTime;
            if (currentDelaySpawn <= 0)
            {
                currentDelaySpawn = level == 1 ? delaySpawn_LEVEL1 : delaySpawn_LEVEL2;
                BattleController.Instance.bulletPoolingController.SpawnBullet(CharacterIDEnum.CharacterType.ENEMY, projectileID, enemy.POSITION + currentOffset_1, GlobalEnum.Direction.None, freeDir_1[currentIndex]);
                currentIndex++;

                // Burst done: rewinds the index, zeroes the countdown so the next burst starts at
                // once, and sets the flag so Run stops calling this.
                if (currentIndex >= freeDir_1.Count)
                {
                    currentDelaySpawn = 0;
                    currentIndex = 0;
                    isFinishSpawnAProjectile_1 = true;
                }
            }
        }

        /// <summary>
        /// Same scheme as stream 1 but with its own index and countdown, so the two bursts can run
        /// at the same time with separate timing.
        /// </summary>
        private void SpawnProjectile_2(Enemy _enemy)
        {
            projectileID = level == 1 ? projectileID_2 : projectileID_2_Lev2;


            currentDelaySpawn_2 -= Time.deltaTime;
            
            if (currentDelaySpawn_2 <= 0)
            {
                currentDelaySpawn_2 = level == 1 ? delaySpawn_LEVEL1 : delaySpawn_LEVEL2;
                BattleController.Instance.bulletPoolingController.SpawnBullet(CharacterIDEnum.CharacterType.ENEMY, projectileID, enemy.POSITION + currentOffset_2, GlobalEnum.Direction.None, freeDir_2[currentIndex_2]);
                currentIndex_2++;

                if (currentIndex_2 >= freeDir_2.Count)
                {
                    currentDelaySpawn_2 = 0;
                    currentIndex_2 = 0;
                    isFinishSpawnAProjectile_2 = true;
                }
            }
        }

        private void SpawnProjectile_3(Enemy _enemy)
        {
            projectileID = projectileID_3;

            Vector2 freeDir = Vector2.zero;
            Vector3 currentOffset = Vector2.zero;

            // Offset and direction are read from the facing at spawn time, not from Setup; a
            // diagonal facing leaves both at zero.
            switch (enemy.CurrentDirection)
            {
                case GlobalEnum.Direction.Top:
                    currentOffset = offsetTop_3;
                    freeDir = freeDirTop_3;
                    break;

                case GlobalEnum.Direction.Right:
                    currentOffset = offsetRight_3;
                    freeDir = freeDirRight_3;
                    break;

                case GlobalEnum.Direction.Bottom:
                    currentOffset = offsetBottom_3;
                    freeDir = freeDirBottom_3;
                    break;

                case GlobalEnum.Direction.Left:
                    currentOffset = offsetLeft_3;
                    freeDir = freeDirLeft_3;
                    break;
            }

            BattleController.Instance.bulletPoolingController.SpawnBullet(CharacterIDEnum.CharacterType.ENEMY, projectileID, enemy.POSITION + currentOffset, GlobalEnum.Direction.None, freeDir);
        }

        /// <summary>
        /// Re-arms all three streams and rewinds both indexes; the delay countdowns are left as
        /// they are.
        /// </summary>
        public override void Reset()
        {
            currentIndex = 0;
            currentIndex_2 = 0;
            isFinishSpawnAProjectile_1 = false;
            isFinishSpawnAProjectile_2 = false;
            isFinishSpawnAProjectile_3 = false;

        }
    }
}
