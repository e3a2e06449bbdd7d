/*
 * Holds the enemy still and facing down, and steps through listIndexFrameToSpawn as the animation
 * reaches each listed frame. Each match records the frame in currentFrame and advances indexSpawn,
 * and the match itself spawns nothing. Setup and Reset rewind both counters to -1 and 0.
 */
using GlobalEnum;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

namespace ChemistBattleAI
{
    [CreateAssetMenu(fileName = "AI_Action_Drosera_Attack2", menuName = "Battle/AI Action/Drosera/Attack 2")]
    public class AIActionAttack2Drosera : AIAction
    {
        [SerializeField]
        private List<int> listIndexFrameToSpawn;

        [SerializeField]
        private Vector3 offsetLeft;
        [SerializeField]
        private Vector3 offsetRight;

        public List<ColliderSettings> collisionDrosera;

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

            // Facing is set once per activation here, and Run never changes it.
            enemy.SetDirection(Direction.Bottom);
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            Move(Vector2.zero);

            // A listed frame counts once: it must be the current animation frame and must differ
            // from the frame last recorded.
            if (indexSpawn < listIndexFrameToSpawn.Count && enemy.IndexFrameAnimation == listIndexFrameToSpawn[indexSpawn] && currentFrame != listIndexFrameToSpawn[indexSpawn])
            {
                currentFrame = listIndexFrameToSpawn[indexSpawn];

                indexSpawn++;
            }
        }

        private void SementaraDulu()
        {
        }

        public override void Reset()
        {
            currentFrame = -1;
            indexSpawn = 0;
        }
    }
}
