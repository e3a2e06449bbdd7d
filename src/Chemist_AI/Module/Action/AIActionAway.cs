/*
 * Moves the enemy straight away from the player on every Run at a configured extra speed, facing
 * the direction it moves; Reset sets the extra speed back to 0.
 */
using System;
using UnityEngine;


namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Away1", fileName = "AI_Action_Away1_")]
    public class AIActionAway1 : AIAction
    {
        [SerializeField] float extraSpeed;

        float anglee;
        float radian;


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

            // Enemy minus player points away from the player, and the cos/sin pair yields a unit
            // vector; for example, 45 degrees gives about (0.71, 0.71).
            anglee = Mathf.Atan2(_enemy.POSITION.y - _player.POSITION.y, _enemy.POSITION.x - _player.POSITION.x) * 180 / Mathf.PI;
            radian = anglee * Mathf.Deg2Rad;
            dir = new Vector2(Mathf.Cos(radian), Mathf.Sin(radian));

            Move(dir);
            SetDirection(dir);
        }

        public override void Reset()
        {
            enemy.ExtraSpeed = 0;
        }
    }
}
