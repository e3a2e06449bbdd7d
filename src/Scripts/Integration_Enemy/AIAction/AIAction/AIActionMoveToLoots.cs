/*
 * Thief behaviour that steals a loot drop. Setup picks a random drop, takes the current
 * animation's duration as the re-aim interval and switches to MoveToLoots. Each Run steers toward
 * the drop, and within 10 units switches to Run. In Run the drop is carried at offsetRun from the
 * enemy while it flees the player at extraSpeedRun. Reset deals with a drop still close to the
 * enemy.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/MoveToLoots", fileName = "AI_Action_MoveToLoots_")]
    public class AIActionMoveToLoots : AIAction
    {
        #region Fields
        public Vector3 offsetRun;
        public float extraSpeedRun;

        [SerializeField] private GlobalEnum.ParticleID particleID;
        [SerializeField] private Vector3 offsetPositionParticle;
        /// <summary>
        /// None after Init, MoveToLoots after Setup and Run after reaching the drop; in None, Run
        /// keeps moving along the last dir.
        /// </summary>
        private ThiefState thiefState;
        enum ThiefState
        {
            None,
            MoveToLoots,
            Run,
        }
        private LootDropObject loot;
        private float delay;
        private float tmpDelay;
        private readonly float MinDistance;
        private float nAngle;
        private float radian;
        private readonly List<GlobalEnum.Direction> listDirectionCanMoved;

        #endregion

        #region Lifecycle
        public AIActionMoveToLoots()
        {
            MinDistance = 10f;
            listDirectionCanMoved = new List<GlobalEnum.Direction>() { GlobalEnum.Direction.Top, GlobalEnum.Direction.Right,
            GlobalEnum.Direction.Bottom,GlobalEnum.Direction.Left,GlobalEnum.Direction.TopRight,GlobalEnum.Direction.RightBottom,
            GlobalEnum.Direction.BottomLeft,GlobalEnum.Direction.LeftTop};
        }
        #endregion
        #region Abstract

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
            thiefState = ThiefState.None;
        }

        public override void Setup()
        {
            base.Setup();
            delay = enemy.battleAI.CurrentAILogic.GetAnimation.duration;
            loot = BattleController.Instance.lootDropPoolingController.GetRandomLootDrop();
            SetListDirectionCanMoved(listDirectionCanMoved);
            thiefState = ThiefState.MoveToLoots;
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            // A missing drop ends this Run without moving. Reset does nothing with a null drop,
            // and the state is left as it is.
            if (loot == null)
            {
                Reset();
                return;
            }
            switch (thiefState)
            {
                case ThiefState.MoveToLoots:
                    MoveToLoot();
                    break;
                case ThiefState.Run:
                    Away(_player);
                    break;
                default:
                    break;
            }

            Move(dir);
            SetDirection(dir);

            // Only passes while in MoveToLoots, so the switch happens once, and the drop's
            // component is disabled as it is picked up.
            if (Vector3.Distance(enemy.POSITION, loot.transform.position) < MinDistance  && thiefState == ThiefState.MoveToLoots)
            {
                thiefState = ThiefState.Run;
                loot.enabled = false;

            }
        }

        private void MoveToLoot()
        {
            // A drop named "LootDrop_Unused" is treated as gone, the same as null.
            if (loot == null || loot.name == "LootDrop_Unused")
            {
                Reset();
                return;
            }

            // A blocked or unset facing picks a random one of the eight listed directions and
            // restarts the re-aim wait.
            if(enemy.raycastCharacterCircle.ListRestrictedToMoved.Contains(enemy.CurrentDirection) || enemy.CurrentDirection == GlobalEnum.Direction.None)
            {
                tmpDelay = 0f;
                dir = GetRandomMoveDirection();
            }

            // After delay seconds the direction is aimed at the drop again. For example, with an
            // animation duration of 2, the enemy re-aims about every 2 seconds between blocks.
            if (tmpDelay > delay)
            {
                tmpDelay = 0;
                nAngle = Mathf.Atan2(loot.transform.position.y - enemy.POSITION.y, loot.transform.position.x - enemy.POSITION.x) * 180 / Mathf.PI;
                dir = DegreeToVector2(nAngle);
            }
            else
                tmpDelay += Time.deltaTime;
        }

        private void Away(PlayerCharacter _player)
        {
            if (loot == null)
            {
                Reset();
                return;
            }
            // Keeps the drop attached to the enemy at offsetRun on every Run.
            loot.transform.position = enemy.POSITION + offsetRun;
            if (enemy.ExtraSpeed != extraSpeedRun)
                enemy.ExtraSpeed = extraSpeedRun;
            // The angle runs from the player to the enemy, so dir points away from the player.
            nAngle = Mathf.Atan2(enemy.POSITION.y - _player.POSITION.y, enemy.POSITION.x - _player.POSITION.x) * 180 / Mathf.PI;
            radian = nAngle * Mathf.Deg2Rad;
            dir = new Vector2(Mathf.Cos(radian), Mathf.Sin(radian));
        }

        public override void Reset()
        {   if(loot != null && loot.name != "LootDrop_Unused")
                if (Vector2.Distance(loot.transform.position, enemy.POSITION) < 3f)
                {
                    // Only reached for a drop still in use within 3 units of the enemy, such as
                    // one carried at a small offsetRun. The drop is reset and ApplyStatus is
                    // called with the constant arguments shown.
                    loot.Reset();
                    enemy.characterStatus.ApplyStatus(-10000, 0, 0, 0f);
                }
        }
        #endregion
    }
}
