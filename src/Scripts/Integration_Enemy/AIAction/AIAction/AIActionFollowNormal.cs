/*
 * Chases the player's position plus a configured offset, moving and facing toward it on each Run.
 * When the direction toward the player is one of the enemy's blocked directions, it switches to a
 * random direction from the eight listed. It keeps that direction for delay seconds before aiming
 * at the player again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Follow1", fileName = "AI_Action__Follow1")]
    public class AIActionFollowNormal : AIAction, IActionTowardToPlayer
    {
        [SerializeField] private float extraSpeed;
        [SerializeField] private Vector3 offsetPlayer;
        private float delay;
        private float tmpDelay;
        private readonly List<GlobalEnum.Direction> listDirectionCanMoved;

        public AIActionFollowNormal()
        {
            delay = 1;
            listDirectionCanMoved = new List<GlobalEnum.Direction>() { GlobalEnum.Direction.Top, GlobalEnum.Direction.Right,
            GlobalEnum.Direction.Bottom,GlobalEnum.Direction.Left,GlobalEnum.Direction.TopRight,GlobalEnum.Direction.RightBottom,
            GlobalEnum.Direction.BottomLeft,GlobalEnum.Direction.LeftTop};
        }

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
            // The large start value makes the first Run aim at the player at once instead of
            // waiting.
            tmpDelay = 1000f;
            SetListDirectionCanMoved(listDirectionCanMoved);
        }

        public override void Setup()
        {
            base.Setup();

        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            if (enemy.ExtraSpeed != extraSpeed)
                enemy.ExtraSpeed = extraSpeed;

            // Once the wait is over, the direction is recomputed on every Run, and tmpDelay is
            // cleared only when that aim is blocked. For example, after a block at time 0 the
            // random direction holds until tmpDelay passes 1 second.
            if (tmpDelay > delay)
            {
                float nAngle = Mathf.Atan2(_player.POSITION.y + offsetPlayer.y - enemy.POSITION.y, _player.POSITION.x + offsetPlayer.x - enemy.POSITION.x) * 180 / Mathf.PI;
                dir = DegreeToVector2(nAngle);

                if (enemy.raycastCharacterCircle.ListRestrictedToMoved.Contains(FungsiJagat.GetDirection(dir)))
                {
                    tmpDelay = 0f;
                    dir = GetRandomMoveDirection();
                }
            }
            else
                tmpDelay += Time.deltaTime;

            Move(dir);
            SetDirection(dir);
        }

        public override void Reset()
        {
            enemy.ExtraSpeed = 0f;
        }

        protected override void ChangeNewDirectionMove()
        {
            delay = 1f;
        }
    }
}
