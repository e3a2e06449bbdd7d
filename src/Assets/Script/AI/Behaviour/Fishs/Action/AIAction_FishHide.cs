/*
 * Hiding action for a fish. It swims in a random direction inside its FishingController area and
 * homes to its default position for a second after each exit. Meanwhile it fades its sprite out
 * and back in across the animation's duration. Hide reads t, the same timer as the homing, so an
 * exit restarts the fade timeline.
 */
using UnityEngine;
using ChemistBattleAI;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Fish/Hide", fileName = "AI_Action_Fish_Hide")]
    public class AIActionFishHide : AIActionAnimal
    {
        [SerializeField]
        private float rangeStartDelayFindNewDirection = .5f;
        [SerializeField]
        private float rangeEndDelayFindNewDirection = 2f;
        private readonly float timeInOut = 1.2f;
        private readonly float timeHide = 1f;
        private float duration = 0;
        private Color DefCol;
        private Color EndCol;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
            durReverse = 1f;
        }

        public override void Setup()
        {
            base.Setup();
            t = 0;
            enemy.Shadow.gameObject.SetActive(true);
            // The fade-in is timed from the current AI animation's duration. With a duration of 5,
            // the fade-in starts at t 3.8 and reaches the default colour at 4.8.
            duration = enemy.battleAI.CurrentAILogic.GetAnimation.duration;
            DefCol = enemy.enemyAnimation.GetRenderMain.color;
            EndCol = enemy.enemyAnimation.GetRenderMain.color;
            // EndCol is the same colour as DefCol, only fully transparent, so the fades change
            // alpha alone.
            EndCol.a = 0;
            dir = FungsiJagat.GetRandomVectorDir();
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            if (!FishingController.Instance.IS_POSITION_IN_AREA(_enemy.POSITION, FishingController.Instance.GET_AREA_BY_INDEX(_enemy.INDEX_POSITION)))
            {
                t = 0f;
                dir = FungsiJagat.GetRandomVectorDir();
            }
            if (t < durReverse)
            {
                MoveBackToSpawnPoint();
                t += Time.deltaTime;
            }
            else
            {
                Move(dir);
                SetDirection(dir);
            }
            Hide();
        }

        protected void MoveBackToSpawnPoint()
        {
            // Takes the angle from the fish to DefaultPos in degrees, converts it back to radians
            // and builds a unit vector from it. This version moves through Move rather than
            // enemy.Move.
            nAngle = (180 / Mathf.PI) * Mathf.Atan2(enemy.DefaultPos.y - enemy.POSITION.y, enemy.DefaultPos.x - enemy.POSITION.x);
            radian = (nAngle * Mathf.PI) / 180f;
            tempDir = new Vector2(Mathf.Cos(radian), Mathf.Sin(radian));
            Move(tempDir);
            SetDirection(tempDir);
        }

        private void Hide()
        {
            // t grows here every frame, in addition to the increase in Run while homing. The
            // fade-out starts after 1.2 seconds: at t 1.7 the Lerp factor is 0.5, halfway to
            // transparent, and Lerp clamps, so past 2.2 the colour stays at EndCol.
            t += Time.deltaTime;
            if (t > timeInOut && enemy.enemyAnimation.GetRenderMain.color.a != 0)
            {
                enemy.enemyAnimation.GetRenderMain.color = Color.Lerp(DefCol, EndCol, (t - (timeInOut)) / (timeHide));
            }
            // When both conditions hold, this later assignment is the colour that stays.
            if (t > duration - timeInOut && enemy.enemyAnimation.GetRenderMain.color.a != 1)
            {
                enemy.enemyAnimation.GetRenderMain.color = Color.Lerp(EndCol, DefCol, (t - (duration - timeInOut)) / (timeHide));
            }
        }

        public override void Reset()
        {
        }

        protected override void ChangeNewDirectionMove()
        {
        }
    }
}
