/*
 * Holds the enemy still while its jump-down animation plays and shakes the camera once, with the
 * configured duration and power, when the animation reaches indexFrameToSpawn.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Wendigo/JumpDown1", fileName = "AI_Action_Wendigo_JumpDown1")]

    public class AIActionWendigoJumpDown1 : AIAction
    {
        [SerializeField] private float durationShake;
        [SerializeField] private float powerShake;
        [SerializeField] private int indexFrameToSpawn;
        private bool isFinished;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
        }

        public override void Setup()
        {
            base.Setup();
            isFinished = false;
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            Move(Vector2.zero);

            // Uses the enemy field from the base class rather than _enemy; isFinished limits the
            // shake to once until Setup or Reset clears it.
            if (enemy.IndexFrameAnimation == indexFrameToSpawn && isFinished == false)
            {
                isFinished = true;
                GameCamera.Instance.ShakeCamera(durationShake, powerShake);
            }
        }

        public override void Reset()
        {
            isFinished = false;
        }
    }
}
