/*
 * Drops bullets onto the player on a fixed timer while the enemy stands still. Each time the
 * accumulated time passes intervalSpawn, the timer returns to zero and two bullets spawn. One is a
 * falling bullet 392 units above the player. The other is a matching shadow bullet at the player's
 * feet, and both use directionProjectile. Setup restarts the timer, and Reset has nothing to undo.
 */
using UnityEngine;
using Random = UnityEngine.Random;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Stone Rain Down", fileName = "AI_Action_Attack_StoneRainDown")]
    public class AIActionStoneRainDown : AIAction
    {
        [SerializeField] private GlobalEnum.BulletID bulletID;
        [SerializeField] private GlobalEnum.BulletID bulletIDShadow;
        [SerializeField] private float intervalSpawn;
        [SerializeField] private Vector3 directionProjectile;
        private float t;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
        }

        public override void Setup()
        {
            base.Setup();
            t = 0;
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            t += Time.deltaTime;
            // The test is strict and t returns to 0 rather than subtracting the interval, so any
            // overshoot is dropped. With intervalSpawn 0.5, each pair arrives on the first frame
            // after half a second has passed.
            if (t > intervalSpawn)
            {
                t = 0;
                SpawnProjectile();
            }

            Move(Vector2.zero);
        }

        private void SpawnProjectile()
        {
            // The 392-unit height matches the shadow offset used by the idle stone rain, so the
            // bullet starts straight above the shadow placed on the player.
            Spawn(bulletID, PlayerCharacter.Instance.POSITION + new Vector3(0,392f,0));
            Spawn(bulletIDShadow, PlayerCharacter.Instance.POSITION);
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
