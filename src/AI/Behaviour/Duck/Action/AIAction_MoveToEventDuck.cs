/*
 * Drives a duck with extra speed toward a random event position from DuckManager, and finishes the
 * current AI animation once the duck is within 20 units of it. If the duck leaves its area, it
 * reverses its current facing for one second and then aims at a newly picked event point. Reset
 * clears the aim and removes the extra speed.
 */
using UnityEngine;
using ChemistBattleAI;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Duck/Move To Event Duck", fileName = "AI_Action_MoveToEventDuck_")]
    public class AIActionMoveToEventDuck : AIActionAnimal
    {
        [SerializeField] private float extraSpeed;
        private bool isSet;
        private float currentAngle;
        private Vector2 posBack;
        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
            isSet = false;
            durReverse = 1f;
        }

        public override void Setup()
        {
            base.Setup();
            // Starting t far above durReverse makes the first Run skip the reversing phase and aim
            // at an event point at once.
            t = 1000f;
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {

            if (t > durReverse && !IS_POSITION_IN_AREA)
            {
                isSet = false;
                dir = FungsiJagat.GetVectorFromDirection(FungsiJagat.GetReverseDirection(_enemy.CurrentDirection));
                t = 0f;
            }

            if (t < durReverse)
            {
                t += Time.deltaTime;
            }
            if (enemy.ExtraSpeed != extraSpeed)
            {
                enemy.ExtraSpeed = extraSpeed;
            }

            if (!isSet && t > durReverse)
            {
                isSet = true;
                posBack = DuckManager.Instance.GetRandomPositionEvent();
                currentAngle = (180 / Mathf.PI) * Mathf.Atan2(posBack.y - enemy.POSITION.y, posBack.x - enemy.POSITION.x);
                dir = DegreeToVector2(currentAngle);
            }
            enemy.Move(dir);
            SetDirection(dir);
            // This runs every frame after moving, so SetFinish keeps being called for as long as
            // the duck stays within 20 units.
            if (Vector2.Distance(posBack, enemy.POSITION) < 20)
            {
                enemy.battleAI.CurrentAILogic.GetAnimation.SetFinish();
            }
        }

        public override void Reset()
        {
            isSet = false;
            enemy.ExtraSpeed = 0;
        }
    }
}
