/*
 * Drives a stationary enemy attack whose bullets are timed to animation frames. Each Run holds the
 * enemy still and compares its current animation frame with the next entry in
 * listIndexFrameToSpawn. On a match it fires one volley and moves on, so the volleys play once per
 * activation in list order. Setup and Reset rewind the cursor so the sequence can replay.
 */
using GlobalEnum;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

namespace ChemistBattleAI
{
    [CreateAssetMenu(fileName = "AI_Action_Drosera_Attack1", menuName = "Battle/AI Action/Drosera/Attack 1")]
    public class AIActionAttack1Drosera : AIAction
    {
        [SerializeField]
        private BulletID projectileID;

        [SerializeField]
        private List<int> listIndexFrameToSpawn;

        [SerializeField]
        private Vector3 offset;

        /// <summary>
        /// Position in listIndexFrameToSpawn of the next volley. Once it equals the list count, no
        /// more volleys fire until Setup or Reset runs.
        /// </summary>
        private int indexSpawn;
        /// <summary>
        /// Frame value of the last volley fired, or -1 before any has fired. It stops a listed
        /// frame from firing twice while indexSpawn points at an equal value.
        /// </summary>
        private int currentFrame;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
        }

        public override void Setup()
        {
            base.Setup();

            currentFrame = -1;
            indexSpawn = 0;
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            Move(Vector2.zero);

            if (indexSpawn < listIndexFrameToSpawn.Count && enemy.IndexFrameAnimation == listIndexFrameToSpawn[indexSpawn] && currentFrame != listIndexFrameToSpawn[indexSpawn])
            {
                currentFrame = listIndexFrameToSpawn[indexSpawn];

                // Entries 0 and 2 fire the three-bullet fan, and every other entry fires the
                // four-bullet fan. A list of four frames therefore fires three, four, three, four
                // bullets.
                if (indexSpawn == 0 || indexSpawn == 2)
                {
                    SpawnProjectile_1(_enemy);
                }
                else
                {
                    SpawnProjectile_2(_enemy);
                }

                indexSpawn++;
            }
        }

        /// <summary>
        /// Fires three bullets from enemy.POSITION + offset. One uses Direction.Bottom with a zero
        /// vector, and two follow the unit diagonals (±0.707, -0.707), 45 degrees either side of
        /// straight down.
        /// </summary>
        private void SpawnProjectile_1(Enemy _enemy)
        {
            BattleController.Instance.bulletPoolingController.SpawnBullet(CharacterIDEnum.CharacterType.ENEMY, projectileID, enemy.POSITION + offset, Direction.Bottom, Vector2.zero, true);

            BattleController.Instance.bulletPoolingController.SpawnBullet(CharacterIDEnum.CharacterType.ENEMY, projectileID, enemy.POSITION + offset, Direction.None, new Vector2(0.707f, -0.707f), true);

            BattleController.Instance.bulletPoolingController.SpawnBullet(CharacterIDEnum.CharacterType.ENEMY, projectileID, enemy.POSITION + offset, Direction.None, new Vector2(-0.707f, -0.707f), true);
        }

        /// <summary>
        /// Fires four bullets along unit vectors below the horizontal: (±0.866, -0.5) at 30 degrees
        /// and (±0.5, -0.866) at 60 degrees. This leaves open the straight-down line that the other
        /// fan covers.
        /// </summary>
        private void SpawnProjectile_2(Enemy _enemy)
        {
            BattleController.Instance.bulletPoolingController.SpawnBullet(CharacterIDEnum.CharacterType.ENEMY, projectileID, enemy.POSITION + offset, Direction.None, new Vector2(0.866f, -0.5f), true);

            BattleController.Instance.bulletPoolingController.SpawnBullet(CharacterIDEnum.CharacterType.ENEMY, projectileID, enemy.POSITION + offset, Direction.None, new Vector2(0.5f, -0.866f), true);

            BattleController.Instance.bulletPoolingController.SpawnBullet(CharacterIDEnum.CharacterType.ENEMY, projectileID, enemy.POSITION + offset, Direction.None, new Vector2(-0.5f, -0.866f), true);

            BattleController.Instance.bulletPoolingController.SpawnBullet(CharacterIDEnum.CharacterType.ENEMY, projectileID, enemy.POSITION + offset, Direction.None, new Vector2(-0.866f, -0.5f), true);
        }

        public override void Reset()
        {
            currentFrame = -1;
            indexSpawn = 0;
        }
    }
}
