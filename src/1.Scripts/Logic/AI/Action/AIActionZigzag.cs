/*
 * Charges the enemy in a straight line toward where the player was when the action began. Setup
 * converts the player-minus-enemy vector into an angle and stores the direction in the shared dir.
 * Run applies extraSpeed and moves and faces along that fixed direction, without steering again.
 * Reset sets the enemy's extra speed back to zero.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Zigzag", fileName = "AI_Action_Zigzag_")]
    public class AIActionZigzag : AIAction
    {
        [SerializeField] private float extraSpeed;
        private float anglee;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
        }

        public override void Setup()
        {
            base.Setup();
            // The target is sampled only here, so a player who moves after Setup is not followed.
            anglee = Mathf.Atan2(PlayerCharacter.Instance.POSITION.y - enemy.POSITION.y,
                    PlayerCharacter.Instance.POSITION.x - enemy.POSITION.x)
                * 180 / Mathf.PI;
            dir = DegreeToVector2(anglee);
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            // extraSpeed is written only when it differs, so a value changed elsewhere during the
            // action is written back on the next Run.
            if (enemy.ExtraSpeed != extraSpeed)
            {
                enemy.ExtraSpeed = extraSpeed;
            }

            Move(dir);
            SetDirection(dir);
        }

        public override void Reset()
        {
            enemy.ExtraSpeed = 0;
        }
    }
}
