/*
 * Keeps the enemy still while turning it toward the player on every Run, and fires one projectile
 * straight at the player when the animation hits the spawn frame, once per activation. The spawn
 * offset is chosen from the dominant axis of the direction to the player, and Reset re-arms the
 * shot.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Attack Projectile 7", fileName = "AI_Action_Attack_Projectile_7")]
    public class AIActionAttack_Projectile_7 : AIAction
    {
        [SerializeField] private GlobalEnum.BulletID projectileID;

        [SerializeField] private int indexFrameToSpawn;
        [SerializeField] private Vector2 offsetTop;
        [SerializeField] private Vector2 offsetRight;
        [SerializeField] private Vector2 offsetBottom;
        [SerializeField] private Vector2 offsetLeft;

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
            Move(Vector2.zero);

            // Aims on every Run rather than once in Setup, so the enemy tracks a moving player
            // throughout the action.
            float angle = Mathf.Atan2(_player.POSITION.y - enemy.POSITION.y, _player.POSITION.x - enemy.POSITION.x) * 180 / Mathf.PI;
            dir = DegreeToVector2(angle);
            SetDirection(dir);

            if (enemy.IndexFrameAnimation == indexFrameToSpawn && !isFinishSpawnAProjectile)
            {
                isFinishSpawnAProjectile = true;
                SpawnBullet(_enemy, _player);
            }
        }

        private void SpawnBullet(Enemy _enemy, PlayerCharacter _player)
        {
            Vector2 directBullet = FungsiJagat.GetDirectionV2From2Position(enemy.POSITION, _player.POSITION);
            // The larger component decides the side, and a tie goes to the horizontal offsets.
            // Example: direction (3, -4) has |y| > |x| and y < 0, so offsetBottom is used.
            if (Mathf.Abs(directBullet.x) >= Mathf.Abs(directBullet.y))
                currentOffset = directBullet.x >= 0 ? offsetRight : offsetLeft;
            else
                currentOffset = directBullet.y >= 0 ? offsetTop : offsetBottom;
            BattleController.Instance.bulletPoolingController.SpawnBullet(CharacterIDEnum.CharacterType.ENEMY, projectileID, enemy.POSITION + currentOffset, GlobalEnum.Direction.None, directBullet);
        }

        public override void Reset()
        {
            isFinishSpawnAProjectile = false;
        }
    }
}
