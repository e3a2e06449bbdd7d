/*
 * Base for animal actions, giving them shared timing fields, a return-home move and an area check.
 * Setup and Run do nothing here. MoveBackToSpawnPoint steers the animal toward its DefaultPos, and
 * IS_POSITION_IN_AREA checks the animal's collideArea.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    public class AIActionAnimal : AIAction
    {
        /// <summary>
        /// Shared timer length for derived actions, 3 seconds unless they change it.
        /// </summary>
        protected float durReverse = 3;
        protected float nAngle;
        protected float radian;
        protected Vector3 tempDir;
        protected float t;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
        }

        public override void Setup()
        {
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
        }

        protected void MoveBackToSpawnPoint()
        {
            // The angle toward DefaultPos is taken in degrees and turned back into a unit vector
            // of cos and sin. Called every frame, this keeps steering the animal home.
            nAngle = Mathf.Atan2(enemy.DefaultPos.y - enemy.POSITION.y,
                                 enemy.DefaultPos.x - enemy.POSITION.x) * 180 / Mathf.PI;

            radian = nAngle * Mathf.Deg2Rad;
            tempDir = new Vector2(Mathf.Cos(radian), Mathf.Sin(radian));
            ((Animal)enemy).Move(tempDir);
            SetDirection(tempDir);
        }

        public override void Reset()
        {
        }

        /// <summary>
        /// True when the animal's collideArea is null.
        /// </summary>
        protected bool IS_POSITION_IN_AREA => ((Animal)enemy).collideArea == null;
    }
}
