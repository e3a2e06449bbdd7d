/*
 * Wandering action for a butterfly. It walks in a random direction until it leaves its area. It
 * then heads back toward its spawn point for two seconds before walking a freshly chosen random
 * direction.
 */
using UnityEngine;
using ChemistBattleAI;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Butterfly/Walk", fileName = "AI_Action_Butterfly_Walk")]
    public class AIActionButterflyWalk : AIActionAnimal
    {
        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
            t = 0f;
            // With t starting at 0, the first two seconds after Init are spent homing as well.
            durReverse = 2f;
        }

        public override void Setup()
        {
            // Only the direction is chosen here; t keeps its value across Setup calls.
            dir = FungsiJagat.GetRandomVectorDir();
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            if (!IS_POSITION_IN_AREA)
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
                enemy.Move(dir);
                SetDirection(dir);
            }
        }
        public override void Reset()
        {

        }
    }
}
