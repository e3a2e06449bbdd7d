/*
 * Wanders a sheep: when the inherited IS_POSITION_IN_AREA check fails, it restarts t and re-rolls
 * dir. It then walks back toward its spawn point for durReverse seconds before moving along dir.
 * Movement goes through Animal.Move, so the enemy must be an Animal. Setup picks a random heading
 * and plays a bleat at the sheep's position without calling base.Setup.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using GlobalEnum;

namespace ChemistBattleAI
{
    [CreateAssetMenu(fileName = "AI_Action_Sheep_Walk", menuName = "Battle/AI Action/Sheep/Walk")]
    public class AIActionSheepWalk : AIActionAnimal
    {
        /// <summary>
        /// Six allowed directions that leave out straight Top and Bottom.
        /// </summary>
        private readonly List<Direction> listDirectionCanMoved = new List<Direction>() { 
            Direction.TopRight,
            Direction.Right,
            Direction.RightBottom,
            Direction.BottomLeft,
            Direction.Left,
            Direction.LeftTop
        };

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);

            SetListDirectionCanMoved(listDirectionCanMoved);
            t = 0f;
        }

        public override void Setup()
        {
            dir = FungsiJagat.GetRandomVectorDir();

            Chemist_SFX.PLAY_SFX_ONE_SHOT(AudioEnum.SFXID.SFX_Animal_Sheep_Bleating, enemy.POSITION);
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
                (enemy as Animal).Move(dir);
                SetDirection(dir);
            }
        }

        public override void Reset()
        {
        }
    }
}
