/*
 * Same wander loop as the four-way walker but over the four diagonals, which Init hands to the
 * base as the allowed set for GetRandomMoveDirection. Each pick holds for a random wait drawn from
 * the configured range, 0.5 to 2 s unless the asset overrides it.
 */
using UnityEngine;
using System.Collections.Generic;
using GlobalEnum;

namespace ChemistBattleAI
{
    [CreateAssetMenuAttribute(menuName = StaticText.BATTLE_AI_ACTION + "WalkSideaway", fileName = StaticText.ASSET_AI_ACTION + "WalkSideways")]
    public class AIActionRandom4DirectionSideways : AIAction
    {
        [SerializeField] private float rangeStartDelayFindNewDirection;
        [SerializeField] private float rangeEndDelayFindNewDirection;
        [HideInInspector] private float delay;

        private float tmpDelay;
        readonly private List<Direction> listDirectionCanMoved = new List<Direction>() { Direction.TopRight, Direction.RightBottom, Direction.BottomLeft, Direction.LeftTop };

        /// <summary>
        /// Defaults for new assets; values saved in the asset replace them when it loads.
        /// </summary>
        public AIActionRandom4DirectionSideways() : base()
        {
            rangeStartDelayFindNewDirection = 0.5f;
            rangeEndDelayFindNewDirection = 2f;
        }

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
            delay = 0.1f;
            SetListDirectionCanMoved(listDirectionCanMoved);
        }

        public override void Setup()
        {
            base.Setup();
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            tmpDelay += Time.deltaTime;
            // When the current facing is restricted, the timer jumps past delay so a new diagonal
            // is drawn immediately.
            if (enemy.raycastCharacterCircle.ListRestrictedToMoved.Contains(enemy.CurrentDirection))
            { tmpDelay = delay + 1; }

            if (tmpDelay > delay)
            {
                dir = GetRandomMoveDirection();
                tmpDelay = 0;
                delay = Random.Range(rangeStartDelayFindNewDirection, rangeEndDelayFindNewDirection);
            }
            Move(dir);
            SetDirection(dir);
        }

        public override void Reset()
        {

        }

        protected override void ChangeNewDirectionMove()
        {
            // Resets only the wait length to 1 s; the running timer keeps its value.
            delay = 1;
        }
    }
}
