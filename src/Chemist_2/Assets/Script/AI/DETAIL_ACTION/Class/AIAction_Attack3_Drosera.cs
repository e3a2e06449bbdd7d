/*
 * Plays a stationary, down-facing attack that drops an explosion on the player at chosen animation
 * frames. Run matches the enemy's animation frame against listIndexFrameToSpawn in order. On each
 * match it spawns explosionID once and then waits for the next entry. Setup and Reset rewind the
 * sequence.
 */
using GlobalEnum;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

namespace ChemistBattleAI
{
    [CreateAssetMenu(fileName = "AI_Action_Drosera_Attack3", menuName = "Battle/AI Action/Drosera/Attack 3")]
    public class AIActionAttack3Drosera : AIAction
    {
        [SerializeField]
        private ExplosionID explosionID;

        [SerializeField]
        private List<int> listIndexFrameToSpawn;

        private int indexSpawn;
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

            enemy.SetDirection(Direction.Bottom);
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            Move(Vector2.zero);

            if (indexSpawn < listIndexFrameToSpawn.Count && enemy.IndexFrameAnimation == listIndexFrameToSpawn[indexSpawn] && currentFrame != listIndexFrameToSpawn[indexSpawn])
            {
                currentFrame = listIndexFrameToSpawn[indexSpawn];

                // The target is PlayerCharacter.Instance's position at the matching frame, not the
                // _player argument, so the explosion lands where the player stands at that moment.
                BattleController.Instance.explosionPoolingController.SpawnExplosion(CharacterIDEnum.CharacterType.ENEMY, explosionID, PlayerCharacter.Instance.POSITION);

                indexSpawn++;
            }
        }

        public override void Reset()
        {
            currentFrame = -1;
            indexSpawn = 0;
        }
    }
}
