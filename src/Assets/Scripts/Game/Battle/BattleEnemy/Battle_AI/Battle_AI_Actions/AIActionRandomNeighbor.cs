/*
 * Wander pattern that turns gradually: each re-pick takes a random neighbor of the enemy's current
 * direction from FungsiJagat.GetRandomNeighbor rather than any direction, so headings drift around
 * the compass. Re-picks happen when the random wait ends or the current direction is restricted;
 * extraSpeed is applied while running and cleared by Reset.
 */
using UnityEngine;
using System.Collections.Generic;
using GlobalEnum;

namespace ChemistBattleAI
{
    [CreateAssetMenuAttribute(menuName = StaticText.BATTLE_AI_ACTION + "WalkNeighbor", fileName = StaticText.ASSET_AI_ACTION + "WalkNeighbor")]
    public class AIActionRandomNeighbor : AIAction
    {
        [SerializeField] private float extraSpeed;
        [SerializeField] private float rangeStartDelayFindNewDirection;
        [SerializeField] private float rangeEndDelayFindNewDirection;

        private float delay;
        private float tmpDelay;
        /// <summary>
        /// Last picked Direction; until the first pick, about 0.1 s after Init, it holds the enum's
        /// default value, which Run still passes to enemy.SetDirection.
        /// </summary>
        Direction tempDir;
        readonly private List<Direction> listDirectionCanMoved = new List<Direction>() {Direction.Top, Direction.TopRight, Direction.Right, Direction.RightBottom,
                                                                                        Direction.Bottom, Direction.BottomLeft, Direction.Left, Direction.LeftTop};

        public AIActionRandomNeighbor() : base()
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
            if (enemy.raycastCharacterCircle.ListRestrictedToMoved.Contains(enemy.CurrentDirection))
            { tmpDelay = delay + 1; }

            if (tmpDelay > delay)
            {
                // The choice depends only on the current direction; the list given to the base in
                // Init is not consulted here. If the enemy's current direction is then restricted,
                // the check above forces another pick.
                tempDir = FungsiJagat.GetRandomNeighbor(enemy.CurrentDirection);
                dir = FungsiJagat.GetVectorFromDirection(tempDir);
                tmpDelay = 0;
                delay = Random.Range(rangeStartDelayFindNewDirection, rangeEndDelayFindNewDirection);
            }

            if (enemy.ExtraSpeed != extraSpeed)
            {
                enemy.ExtraSpeed = extraSpeed;
            }
            Move(dir);
            // Faces by the chosen Direction directly instead of converting the vector back.
            enemy.SetDirection(tempDir);
        }

        public override void Reset()
        {
            enemy.ExtraSpeed = 0;
        }

        protected override void ChangeNewDirectionMove()
        {
            delay = 1;
        }
    }
}
