/*
 * Rains stones around the enemy at random times and places while it stands still. Setup fires one
 * random pair near the enemy and one pair over the player's current position. After that, Run
 * waits for a random delay that SpawnProjectile draws each time it fires. Each pair is a falling
 * bullet plus a shadow bullet 392 units below it, so the shadow marks where the stone will land.
 */
using UnityEngine;
using Random = UnityEngine.Random;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Stone Rain Idle", fileName = "AI_Action_Attack_StoneRainIdle")]
    public class AIActionStoneRainIdle : AIAction
    {
        [SerializeField] private GlobalEnum.BulletID bulletID;
        [SerializeField] private GlobalEnum.BulletID bulletIDShadow;
        /// <summary>
        /// Min and max (x, y) of the random horizontal offset from the enemy.
        /// </summary>
        [SerializeField] private Vector2 RandomOffsetX;
        [SerializeField] private Vector2 RandomOffsetY;
        /// <summary>
        /// Min and max seconds between pairs. UnityEngine.Random.Range with floats includes both
        /// ends.
        /// </summary>
        [SerializeField] private Vector2 RandomSpawn;
        private readonly int limit = 2;
        [SerializeField] private Vector3 directionProjectile;
        private float t;

        private float currentRandomSpawn;
        /// <summary>
        /// Puts the shadow 392 units below the stone, the same height that is added above the
        /// player in Setup.
        /// </summary>
        private Vector3 shadowPos = new Vector3(0,-392,0);

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
        }

        public override void Setup()
        {
            base.Setup();
            SpawnProjectile();
            Spawn(bulletID,PlayerCharacter.Instance.POSITION + new Vector3(0,392,0));
            Spawn(bulletIDShadow, PlayerCharacter.Instance.POSITION);
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            t += Time.deltaTime;
            // currentRandomSpawn is set by SpawnProjectile, which Setup always calls before the
            // first Run.
            if (t > currentRandomSpawn)
            {
                SpawnProjectile();
            }

            Move(Vector2.zero);
        }

        private void SpawnProjectile()
        {
            // Restarts the timer and draws the next delay, so each call schedules the following
            // one. With RandomSpawn (1, 3), the next pair comes between one and three seconds
            // later.
            t = 0;
            currentRandomSpawn = Random.Range(RandomSpawn.x, RandomSpawn.y);
            int totalProjectile = Random.Range(1, (limit + 1));
            
            // One random offset is shared by the stone and its shadow, so the shadow stays
            // directly below the stone.
            Vector3 randPos = new Vector3(Random.Range(RandomOffsetX.x, RandomOffsetX.y),
                Random.Range(RandomOffsetY.x, RandomOffsetY.y), 0);
            
            Spawn(bulletID, enemy.POSITION+randPos);
            Spawn(bulletIDShadow, enemy.POSITION+randPos + shadowPos);
        }

        private void Spawn(GlobalEnum.BulletID id, Vector3 spawnPos)
        {
            BattleController.Instance.bulletPoolingController.SpawnBullet(CharacterIDEnum.CharacterType.ENEMY, id,spawnPos, GlobalEnum.Direction.None,directionProjectile);
        }

        public override void Reset()
        {
        }
    }
}
