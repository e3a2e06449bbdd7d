using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Condition/Radius Circle Position Target", fileName = "AI_Condition_RadiusCirclePositionTarget")]

    // AI Condition untuk mengecek apakah player berada di sekitar area enemy atau NPC

    public class AIConditionRadiusCircle_PositionTarget : AICondition, IConditionRadiusCircle
    {
        [SerializeField] private float distance;
        [SerializeField] private Vector2 target;

        public override void Setup()
        {

        }

        /*
         Checker jika ditemukan character player yang telah mati dan distance 
         */
        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
            // A dead player still blocks this, even though distance is measured to the fixed
            // target. No field area check is made.
            if (_player.IS_DIED || _player.IsColliderEnable == false)
            {
                return false;
            }

            // Compares against the serialized target's x and y with z dropped. The bound is
            // inclusive.
            var mEnemy = new Vector2(_enemy.POSITION.x, _enemy.POSITION.y);
            var mTargetPosition = new Vector2(target.x, target.y);

            return Vector3.Distance(mEnemy, mTargetPosition) <= distance && _enemy.IsHitted == false;
        }

        public float GetDistance()
        {
            return distance;
        }

        public override void Reset()
        {

        }
    }
}
