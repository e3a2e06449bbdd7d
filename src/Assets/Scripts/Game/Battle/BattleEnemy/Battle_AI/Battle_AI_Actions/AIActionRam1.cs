/*
 * Charges in a straight line: the first Run after Init or Reset aims at the player and locks that
 * angle, later Runs keep moving and facing along it with extraSpeed applied, and Reset clears both
 * the lock and the extra speed.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = StaticText.BATTLE_AI_ACTION + "Ram 1", fileName = StaticText.ASSET_AI_ACTION + "Ram1")]
    public class AIActionRam1 : AIAction, IActionTowardToPlayer
    {
        [SerializeField] private float extraSpeed;
        private bool isSet;
        private float currentAngle;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
            isSet = false;
        }

        public override void Setup()
        {
            base.Setup();
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            if(enemy.ExtraSpeed != extraSpeed)
            {
                enemy.ExtraSpeed = extraSpeed;
            }

            if (!isSet)
            {
                isSet = true;
                // Converts radians to degrees; a player at (3, 3) and an enemy at (0, 0) give
                // Atan2(3, 3), about 0.785 rad, so 45 degrees.
                currentAngle = Mathf.Atan2(_player.POSITION.y - enemy.POSITION.y, _player.POSITION.x - enemy.POSITION.x) * 180 / Mathf.PI;
            }
            dir = DegreeToVector2(currentAngle);
            Move(dir);
            SetDirection(dir);
        }

        public override void Reset()
        {
            isSet = false;
            enemy.ExtraSpeed = 0;
        }
    }
}
