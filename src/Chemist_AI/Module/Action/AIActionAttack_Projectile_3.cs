/*
 * Holds the enemy in place and fires two one-shot volleys of four projectiles each, both keyed to
 * frames of the enemy's attack animation. Init clears both volley flags and the facing toggle.
 * Setup flips the facing between Left and Right on each call. Run polls the current animation
 * frame on every call and fires any volley whose frame has been reached, and Reset re-arms the
 * volleys. The first volley flies along the four straight directions, the second along the four
 * diagonals.
 */
using System;
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Attack Projectile 3", fileName = "AI_Action_Attack_Projectile_3")]
    public class AIActionAttack_Projectile_3 : AIAction
    {
        [SerializeField] private GlobalEnum.BulletID projectileID;

        [Header("Spawn Projectile 1")]
        [SerializeField] private int indexFrameToSpawn_1;
        [SerializeField] private Vector2 offsetTop_1;
        [SerializeField] private Vector2 offsetRight_1;
        [SerializeField] private Vector2 offsetBottom_1;
        [SerializeField] private Vector2 offsetLeft_1;

        [Header("Spawn Projectile 2")]
        [SerializeField] private int indexFrameToSpawn_2;
        [SerializeField] private Vector2 offsetTop_2;
        [SerializeField] private Vector2 offsetRight_2;
        [SerializeField] private Vector2 offsetBottom_2;
        [SerializeField] private Vector2 offsetLeft_2;
        
        /// <summary>
        /// One-shot guards: the animation can stay on the spawn frame for several Run calls, so
        /// without these a volley would be fired again on each of them. Only Init and Reset clear
        /// them.
        /// </summary>
        private bool isFinishSpawnAProjectile_1;
        private bool isFinishSpawnAProjectile_2;
        /// <summary>
        /// Facing toggle. Init sets it false, so the first Setup after Init faces Left, the next
        /// faces Right, and so on.
        /// </summary>
        private bool isLeft;
        /// <summary>
        /// Holds the Vector2 offsets as a Vector3 (z becomes 0) so they can be added to the enemy
        /// position.
        /// </summary>
        private Vector3 currentOffset;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
            isFinishSpawnAProjectile_1 = false;
            isFinishSpawnAProjectile_2 = false;
            isLeft = false;
        }

        public override void Setup()
        {
            base.Setup();
            isLeft = !isLeft;
            enemy.SetDirection(isLeft? GlobalEnum.Direction.Left : GlobalEnum.Direction.Right);
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            Move(Vector2.zero);

            // Matches only the exact frame index, so if the animation never reports that index
            // during this action, the volley is not fired.
            if (enemy.IndexFrameAnimation == indexFrameToSpawn_1 && !isFinishSpawnAProjectile_1)
            {
                isFinishSpawnAProjectile_1 = true;
                SpawnProjectile_1(_enemy);
            }
            // Checked independently of the first volley, so if both frame indices are equal, both
            // volleys fire in the same Run.
            if (enemy.IndexFrameAnimation == indexFrameToSpawn_2 && !isFinishSpawnAProjectile_2)
            {
                isFinishSpawnAProjectile_2 = true;
                SpawnProjectile_2(_enemy);
            }
        }

        private void SpawnProjectile_1(Enemy _enemy)
        {
            currentOffset = offsetTop_1;
            BattleController.Instance.bulletPoolingController.SpawnBullet(CharacterIDEnum.CharacterType.ENEMY, projectileID, enemy.POSITION + currentOffset, GlobalEnum.Direction.Top);
            currentOffset = offsetRight_1;
            BattleController.Instance.bulletPoolingController.SpawnBullet(CharacterIDEnum.CharacterType.ENEMY, projectileID, enemy.POSITION + currentOffset, GlobalEnum.Direction.Right);
            currentOffset = offsetBottom_1;
            BattleController.Instance.bulletPoolingController.SpawnBullet(CharacterIDEnum.CharacterType.ENEMY, projectileID, enemy.POSITION + currentOffset, GlobalEnum.Direction.Bottom);
            currentOffset = offsetLeft_1;
            BattleController.Instance.bulletPoolingController.SpawnBullet(CharacterIDEnum.CharacterType.ENEMY, projectileID, enemy.POSITION + currentOffset, GlobalEnum.Direction.Left);
        }
        
        private void SpawnProjectile_2(Enemy _enemy)
        {
            currentOffset = offsetTop_2;
            // Passes Direction.None with an explicit diagonal vector, where the first volley
            // passed a named direction and no vector.
            BattleController.Instance.bulletPoolingController.SpawnBullet(CharacterIDEnum.CharacterType.ENEMY, projectileID, enemy.POSITION + currentOffset, GlobalEnum.Direction.None, FungsiJagat.GetVectorFromDirection(GlobalEnum.Direction.TopRight));
            currentOffset = offsetRight_2;
            BattleController.Instance.bulletPoolingController.SpawnBullet(CharacterIDEnum.CharacterType.ENEMY, projectileID, enemy.POSITION + currentOffset, GlobalEnum.Direction.None, FungsiJagat.GetVectorFromDirection(GlobalEnum.Direction.RightBottom));
            currentOffset = offsetBottom_2;
            BattleController.Instance.bulletPoolingController.SpawnBullet(CharacterIDEnum.CharacterType.ENEMY, projectileID, enemy.POSITION + currentOffset, GlobalEnum.Direction.None, FungsiJagat.GetVectorFromDirection(GlobalEnum.Direction.BottomLeft));
            currentOffset = offsetLeft_2;
            BattleController.Instance.bulletPoolingController.SpawnBullet(CharacterIDEnum.CharacterType.ENEMY, projectileID, enemy.POSITION + currentOffset, GlobalEnum.Direction.None, FungsiJagat.GetVectorFromDirection(GlobalEnum.Direction.LeftTop));

        }

        /// <summary>
        /// Leaves isLeft alone, so the Left/Right alternation carries on across activations.
        /// </summary>
        public override void Reset()
        {
            isFinishSpawnAProjectile_1 = false;
            isFinishSpawnAProjectile_2 = false;
        }
    }
}
