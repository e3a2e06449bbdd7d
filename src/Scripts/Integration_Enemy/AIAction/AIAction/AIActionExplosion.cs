/*
 * Spawns one enemy-owned explosion at the enemy's position when its animation reaches a configured
 * frame index.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Explosion", fileName = "AI_Action_Explosion")]
    public class AIActionExplosion : AIAction
    {
        [SerializeField] private GlobalEnum.ExplosionID explosionID;
        [SerializeField] private int indexFrameToSpawn;
        /// <summary>
        /// Stops repeat spawns while the animation stays on the trigger frame for several Run
        /// calls. Only Init and Reset clear it, so Setup alone does not re-arm it.
        /// </summary>
        private bool isFinishSpawn;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
            isFinishSpawn = false;
        }

        public override void Setup()
        {
            base.Setup();
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            if (enemy.IndexFrameAnimation == indexFrameToSpawn)
            {
                if (!isFinishSpawn)
                {
                    isFinishSpawn = true;
                    BattleController.Instance.explosionPoolingController.SpawnExplosion(CharacterIDEnum.CharacterType.ENEMY, explosionID, enemy.POSITION);
                }
            }
        }

        public override void Reset()
        {
            isFinishSpawn = false;
        }
    }
}
