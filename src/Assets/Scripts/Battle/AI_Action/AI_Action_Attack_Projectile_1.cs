/*
 * Enemy attack that turns the enemy toward the player on every Run call. It fires a single bullet
 * the first time the enemy's animation reaches the configured frame, and Reset rearms the shot for
 * the next attack.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Attack Projectile 1", fileName = "AI_Action_Attack_Projectile_1")]
    public class AIActionAttack_Projectile_1 : AIAction
    {
        [SerializeField] private GlobalEnum.BulletID bulletID;
        [SerializeField] private int indexFrameToSpawn;
        [SerializeField] private Vector2 offsetTop;
        [SerializeField] private Vector2 offsetRight;
        [SerializeField] private Vector2 offsetBottom;
        [SerializeField] private Vector2 offsetLeft;

        /// <summary>
        /// Latches after the shot, so a spawn frame that lasts several Run calls still fires once
        /// until Reset.
        /// </summary>
        private bool isFinishSpawnAProjectile;
        private Vector3 currentOffset;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);

            isFinishSpawnAProjectile = false;
        }

        public override void Setup()
        {
            base.Setup();
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            // The angle to the player is taken in degrees and turned back into a unit vector, so
            // the facing points at the player at any distance. Identical positions give angle 0
            // and face right.
            float angle = Mathf.Atan2(_player.POSITION.y - enemy.POSITION.y, _player.POSITION.x - enemy.POSITION.x) * 180 / Mathf.PI;

            dir = DegreeToVector2(angle);

            SetDirection(dir);

            if (enemy.IndexFrameAnimation == indexFrameToSpawn && !isFinishSpawnAProjectile)
            {
                isFinishSpawnAProjectile = true;
                SpawnProjectile(_enemy);
            }
        }

        private void SpawnProjectile(Enemy _enemy)
        {
            // A facing outside the four cases keeps the previous offset, which starts at zero.
            switch (enemy.CurrentDirection)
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

            // Only the facing is passed here, with a zero direction vector. The aimed variants
            // instead pass Direction.None and an explicit vector.
            BattleController.Instance.bulletPoolingController.SpawnBullet(CharacterIDEnum.CharacterType.ENEMY, bulletID, enemy.POSITION + currentOffset, enemy.CurrentDirection, new Vector2(), true);
        }

        public override void Reset()
        {
            isFinishSpawnAProjectile = false;
        }
    }
}
