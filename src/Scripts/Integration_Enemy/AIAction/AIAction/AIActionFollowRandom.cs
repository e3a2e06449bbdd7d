/*
 * Walks toward a random point near the player. The point is redrawn every one to four seconds, and
 * the direction toward it is recomputed on every Run.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Follow Random", fileName = "AI_Action_FollowRandom_")]
    public class AIActionFollowRandom : AIAction, IActionTowardToPlayer
    {
        [SerializeField] private float extraSpeed;
        private float delay;
        private Vector2 randTarget;
        private readonly float ModifierRandom = 100f, DelayRandomMin = 1f, DelayRandomMax = 4f;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
        }

        public override void Setup()
        {
            base.Setup();
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            if (enemy.ExtraSpeed != extraSpeed)
                enemy.ExtraSpeed = extraSpeed;

            // delay starts at 0, so the first Run draws a target at once.
            delay -= Time.deltaTime;
            if (delay <= 0)
            {
                delay = UnityEngine.Random.Range(DelayRandomMin, DelayRandomMax);
                randTarget = _player.POSITION;
                // Each axis is shifted by up to 100 units either way. For example, a player at
                // (50,50) can give a target anywhere from (-50,-50) to (150,150).
                randTarget += new Vector2(UnityEngine.Random.Range(-ModifierRandom, ModifierRandom), UnityEngine.Random.Range(-ModifierRandom, ModifierRandom));
            }

            float nAngle = Mathf.Atan2(randTarget.y - enemy.POSITION.y, randTarget.x - enemy.POSITION.x) * 180 / Mathf.PI;
            dir = DegreeToVector2(nAngle);

            Move(dir);
            SetDirection(dir);
        }

        /// <summary>
        /// Sets the countdown to one second, so a new target is drawn when it runs out.
        /// </summary>
        protected override void ChangeNewDirectionMove()
        {
            delay = 1f;
        }

        public override void Reset()
        {
            enemy.ExtraSpeed = 0f;
        }
    }
}
