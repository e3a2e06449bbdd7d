/*
 * Flight action for a bird. It keeps the shadow visible and moves with extraSpeed in a random
 * direction. After a random wait between the two range fields, it picks a new direction. Reset
 * returns the extra speed to zero.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Bird Walk", fileName = "AI_Action_Bird_Walk")]
    public class AIActionBirdWalk : AIAction
    {
        [SerializeField]private float extraSpeed;

        [SerializeField]
        private float rangeStartDelayFindNewDirection = .5f;
        [SerializeField]
        private float rangeEndDelayFindNewDirection = 2f;
        private float delay;
        private float tmpDelay;
        
        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
            // The short first wait means a direction is picked almost at once, since tmpDelay
            // starts at 0.
            this.delay = .1f;
        }

        public override void Setup()
        {
            base.Setup();
            enemy.Shadow.gameObject.SetActive(true);
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            tmpDelay += Time.deltaTime;
            if (tmpDelay > delay)
            {
                dir = FungsiJagat.GetRandomVectorDir();
                tmpDelay = 0;
                delay = Random.Range(rangeStartDelayFindNewDirection, rangeEndDelayFindNewDirection);
            }

            if(enemy.ExtraSpeed != extraSpeed)
            {
                enemy.ExtraSpeed = extraSpeed;
            }
            enemy.Move(dir);
            SetDirection(dir);
        }

        public override void Reset()
        {
            enemy.ExtraSpeed = 0;
        }

        protected override void ChangeNewDirectionMove()
        {
            // Only the wait changes, not tmpDelay, so the next random direction comes once a
            // second has built up since the last pick.
            delay = 1f;
        }
    }
}
