/*
 * Moves the enemy directly away from the player on every Run at a configured extra speed, but sets
 * the facing from move.GetReverseDirectionVector() instead of from the movement vector. Reset sets
 * the extra speed back to 0.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/AwayAfterAttack", fileName = "AI_Action_AwayAfterAttack")]
    public class AIActionAwayAfterAttack : AIAction
    {
        [SerializeField] float extraSpeed;
        [Header("away")] [SerializeField] float timeRandomDir = 1f;
        
        float anglee;
        float radian;
        private Vector2 move;


        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
        }

        public override void Setup()
        {
            base.Setup();
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            if (enemy.ExtraSpeed != extraSpeed)
            {
                enemy.ExtraSpeed = extraSpeed;
            }

            // Enemy minus player gives the away direction; a player straight left of the enemy
            // gives 0 degrees and a move of (1, 0).
            anglee = Mathf.Atan2(_enemy.POSITION.y - _player.POSITION.y, _enemy.POSITION.x - _player.POSITION.x) * 180 / Mathf.PI;
            radian = anglee * Mathf.Deg2Rad;
            move = new Vector2(Mathf.Cos(radian), Mathf.Sin(radian));

            Move(move);
            SetDirection(move.GetReverseDirectionVector());
        }

        public override void Reset()
        {
            enemy.ExtraSpeed = 0;
        }
    }
}
