/*
 * Moves a bat in random headings, re-rolling after a random wait or at once when it faces a wall.
 * Each Run adds frame time to tmpDelay. When tmpDelay passes delay, a new dir comes from
 * GetRandomMoveDirection and the next wait is drawn from the serialized range. ExtraSpeed holds
 * the serialized bonus while running and Reset clears it.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using GlobalEnum;
using Random = UnityEngine.Random;

namespace ChemistBattleAI
{
    [CreateAssetMenu(fileName = "AI_Action_WalkBat", menuName = "Battle/AI Action/WalkBat")]
    public class AIActionRandomBatMove : AIAction
    {
        [SerializeField]
        private float extraSpeed;

        [SerializeField]
        private float rangeStartDelayFindNewDirection = 0.5f;
        [SerializeField]
        private float rangeEndDelayFindNewDirection = 2f;

        /// <summary>
        /// delay is the current wait before the next re-roll, and tmpDelay is the time since the
        /// last one.
        /// </summary>
        private float delay;
        private float tmpDelay;

        private readonly List<Direction> listDirectionCanMoved = new List<Direction>() { 
            Direction.Top,
            Direction.TopRight,
            Direction.Right,
            Direction.RightBottom,
            Direction.Bottom,
            Direction.BottomLeft,
            Direction.Left,
            Direction.LeftTop
        };

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);

            // Short first wait, so the first re-roll comes after about 0.1 s of Run.
            delay = 0.1f;

            SetListDirectionCanMoved(listDirectionCanMoved);
        }

        public override void Setup()
        {
            base.Setup();

            enemy.Shadow.gameObject.SetActive(true);
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            tmpDelay += Time.deltaTime;

            //if touch wall
            if (enemy.raycastCharacterCircle.ListRestrictedToMoved.Contains(enemy.CurrentDirection))
            {
                // When the raycast lists the current facing as blocked, tmpDelay is pushed past
                // delay so this frame re-rolls.
                tmpDelay = delay + 1f;//ignore delay
            }

            if (tmpDelay > delay)//get new direction
            {
                dir = GetRandomMoveDirection();

                tmpDelay = 0f;
                delay = Random.Range(rangeStartDelayFindNewDirection, rangeEndDelayFindNewDirection);
            }

            if (enemy.ExtraSpeed != extraSpeed)
            {
                enemy.ExtraSpeed = extraSpeed;
            }

            Move(dir);
            SetDirection(dir);
        }

        public override void Reset()
        {
            enemy.ExtraSpeed = 0f;
        }

        protected override void ChangeNewDirectionMove()
        {
            // Sets the wait to 1 s, counted from the last re-roll. If tmpDelay already exceeds 1,
            // the next Run re-rolls.
            delay = 1f;
        }
    }
}
