/*
 * Wandering action for a chicken. Setup picks a random direction and plays a clucking sound at the
 * chicken's position. Run walks that way until the chicken leaves its area, then homes to its
 * spawn point for three seconds before walking a new random direction.
 */
using UnityEngine;
using ChemistBattleAI;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Chicken/Walk", fileName = "AI_Action_Chicken_Walk")]
    public class AIActionChickenWalk : AIActionAnimal
    {
        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
            // With t at 0, the first three seconds after Init are spent homing.
            t = 0f;
            durReverse = 3f;
        }

        public override void Setup()
        {
            dir = FungsiJagat.GetRandomVectorDir();
            Chemist_SFX.PLAY_SFX_ONE_SHOT(AudioEnum.SFXID.SFX_Character_Chicken_Clucking, enemy.POSITION);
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
