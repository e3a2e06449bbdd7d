/*
 * Moves the enemy straight away from the player along the angle fixed in Setup, at a configured
 * extra speed that Reset sets back to zero.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Dodge", fileName = "AI_Action_Dodge_")]
    public class AIActionDodge : AIAction
    {
        [SerializeField] private float extraSpeed;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
        }

        public override void Setup()
        {
            base.Setup();

            // Subtracting the player's position from the enemy's points the angle away from the
            // player. For example, an enemy at (10,0) with the player at the origin gives 0
            // degrees, so it flees along +x.
            float angle = Mathf.Atan2(enemy.POSITION.y - PlayerCharacter.Instance.POSITION.y, enemy.POSITION.x - PlayerCharacter.Instance.POSITION.x) * 180 / Mathf.PI;
            dir = DegreeToVector2(angle);
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            if (enemy.ExtraSpeed != extraSpeed)
                enemy.ExtraSpeed = extraSpeed;

            Move(dir);
            SetDirection(dir);
        }

        public override void Reset()
        {
            if (enemy != null)
                enemy.ExtraSpeed = 0f;
        }

        /// <summary>
        /// Returns the unit vector from currentPos toward targetPos; the degree step and Deg2Rad
        /// cancel out. For example, (0,0) to (0,5) gives 90 degrees and then (0,1).
        /// </summary>
        public Vector2 MoveKnockBack(Vector3 currentPos, Vector3 targetPos)
        {
            float nAngle = Mathf.Atan2(targetPos.y - currentPos.y, targetPos.x - currentPos.x) * 180 / Mathf.PI;
            float radian = nAngle * Mathf.Deg2Rad;

            return new Vector2(Mathf.Cos(radian), Mathf.Sin(radian));
        }
    }
}
