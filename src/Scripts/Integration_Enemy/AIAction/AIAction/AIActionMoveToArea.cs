/*
 * Walks the enemy toward the world origin at a random extra speed picked in Init. Once it is
 * within 20 units, it marks the current logic's animation as finished.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Move To Area", fileName = "AI_Action_MoveToArea_")]
    public class AIActionMoveToArea : AIAction
    {
        private bool isSet;
        private float currentAngle;
        private float extraSpeed;
        private Vector2 posBack;
        #region Abstract

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
            isSet = false;
            extraSpeed = UnityEngine.Random.Range(40, 100);
        }

        public override void Setup()
        {
            base.Setup();
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            if (enemy.ExtraSpeed != extraSpeed)
                enemy.ExtraSpeed = extraSpeed;

            if (!isSet)
            {
                isSet = true;
                // The direction is taken only on the first Run after Init or Reset, so the enemy
                // follows a straight line from where it started.
                posBack = Vector3.zero;
                currentAngle = Mathf.Atan2(posBack.y - enemy.POSITION.y, posBack.x - enemy.POSITION.x) * 180 / Mathf.PI;
                dir = DegreeToVector2(currentAngle);
            }

            Move(dir);
            SetDirection(dir);

            // Checked on every Run, so SetFinish keeps being called while the enemy stays within
            // 20 units.
            if (Vector2.Distance(posBack, enemy.POSITION) < 20)
            {
                enemy.battleAI.CurrentAILogic.GetAnimation.SetFinish();
            }
        }

        public override void Reset()
        {
            isSet = false;
            enemy.ExtraSpeed = 0f;
        }
        #endregion
    }
}
