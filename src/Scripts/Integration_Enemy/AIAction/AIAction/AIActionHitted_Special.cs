/*
 * Hit reaction that slides the enemy along a direction taken from the player's and enemy's
 * positions for totalDurKnockBack seconds, then holds it still, with an extra speed applied
 * throughout. Facing is set once per Reset: the enemy keeps its direction when it is right of the
 * player and otherwise faces Right.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/HitSpecial", fileName = "AI_Action_HitSpecial")]
    public class AIActionHittedSpecial : AIAction
    {
        [SerializeField] private float extraSpeed;
        [SerializeField] private float totalDurKnockBack;
        private Vector2 dirMove;
        private float t;
        private bool isShow, isStop;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
        }

        public override void Setup()
        {
            base.Setup();
            t = 0f;
            // Setup re-arms the timer but not isShow, so the slide direction and facing are only
            // taken again after Reset.
            isStop = false;
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            if (enemy.ExtraSpeed != extraSpeed)
                enemy.ExtraSpeed = extraSpeed;

            if (!isShow)
            {
                isShow = true;
                dirMove = FungsiJagat.GetDirectionV2From2Position(_player.POSITION, _enemy.POSITION);

                GlobalEnum.Direction nDirection = _enemy.POSITION.x > _player.POSITION.x ? _enemy.CurrentDirection : GlobalEnum.Direction.Right;

                enemy.SetDirection(nDirection);
            }

            if (!isStop)
            {
                t += Time.deltaTime;

                // For example, with totalDurKnockBack set to 0.3, the slide lasts until the first
                // Run whose total time passes 0.3 seconds. After that dirMove is zero for the rest
                // of the action.
                if (t > totalDurKnockBack)
                {
                    t = 0f;
                    isStop = true;
                    dirMove = Vector2.zero;
                }
            }

            Move(dirMove);
        }

        public override void Reset()
        {
            t = 0f;
            isShow = false;
            isStop = false;
            enemy.ExtraSpeed = 0f;
        }
    }
}
