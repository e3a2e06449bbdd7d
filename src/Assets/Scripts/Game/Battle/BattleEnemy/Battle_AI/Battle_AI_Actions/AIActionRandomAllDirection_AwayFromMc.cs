/*
 * Random eight-way walker that never picks the direction pointing at the player. Each Run counts
 * time and, when the wait expires or the current direction is restricted, GetDirection draws a new
 * heading from the eight directions minus those in the raycast's restricted list and minus the one
 * toward the player. extraSpeed is applied while running, and Reset clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using GlobalEnum;

namespace ChemistBattleAI
{
    [CreateAssetMenuAttribute(menuName = StaticText.BATTLE_AI_ACTION + "Walk_awayfromMC", fileName = StaticText.ASSET_AI_ACTION + "Walk_awayfromMC")]
    public class AIActionRandomAllDirection_AwayFromMc : AIAction
    {
        [SerializeField] private float extraSpeed;
        [SerializeField] private float rangeStartDelayFindNewDirection;
        [SerializeField] private float rangeEndDelayFindNewDirection;

        private float delay;
        private float tmpDelay;
        readonly private List<Direction> listDirectionCanMoved = new List<Direction>() {Direction.Top, Direction.TopRight, Direction.Right, Direction.RightBottom,
                                                                                        Direction.Bottom, Direction.BottomLeft, Direction.Left, Direction.LeftTop};

        public AIActionRandomAllDirection_AwayFromMc() : base()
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
            enemy.Shadow.gameObject.SetActive(true);
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            tmpDelay += Time.deltaTime;
            if (enemy.raycastCharacterCircle.ListRestrictedToMoved.Contains(enemy.CurrentDirection))
            { tmpDelay = delay + 1; }

            if (tmpDelay > delay)
            {
                dir = GetDirection();
                tmpDelay = 0;
                delay = Random.Range(rangeStartDelayFindNewDirection, rangeEndDelayFindNewDirection);
            }

            if (enemy.ExtraSpeed != extraSpeed)
            {
                enemy.ExtraSpeed = extraSpeed;
            }

            Move(dir);
            SetDirection(dir);
        }

        /// <summary>
        /// Clears the base's tempDirCanMoved buffer, then fills it with each listed direction that
        /// is neither restricted nor equal to RestrictDirection(), and returns the vector of a
        /// random entry. With two sides restricted that do not point at the player, five of eight
        /// remain. With no candidates it returns Vector2.zero, so the enemy stands still until the
        /// next pick.
        /// </summary>
        protected Vector2 GetDirection()
        {
            tempDirCanMoved.Clear();
            bool isFoundDir;
            for (int i = 0; i < listDirectionCanMoved.Count; i++)
            {
                isFoundDir = true;
                for (int j = 0; j < enemy.raycastCharacterCircle.ListRestrictedToMoved.Count; j++)
                {
                    if (listDirectionCanMoved[i] == enemy.raycastCharacterCircle.ListRestrictedToMoved[j])
                    {
                        isFoundDir = false;
                        break;
                    }
                }
                // RestrictDirection is evaluated once per candidate, so eight times per pick,
                // reading the player's position each time.
                if (listDirectionCanMoved[i] != RestrictDirection())
                {
                    if(isFoundDir) tempDirCanMoved.Add(listDirectionCanMoved[i]);
                }
            }
            if (tempDirCanMoved.Count > 0)
                return FungsiJagat.GetVectorFromDirection(tempDirCanMoved[Random.Range(0, tempDirCanMoved.Count)]);
            return Vector2.zero;
        }

        private Direction RestrictDirection()
        {
            // Uses PlayerCharacter.Instance rather than a passed player; FungsiJagat.GetDirection
            // turns the angle's vector into one Direction value.
            float angle = Mathf.Atan2(PlayerCharacter.Instance.POSITION.y - enemy.POSITION.y, PlayerCharacter.Instance.POSITION.x - enemy.POSITION.x) * 180 / Mathf.PI;
            return FungsiJagat.GetDirection(DegreeToVector2(angle));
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
