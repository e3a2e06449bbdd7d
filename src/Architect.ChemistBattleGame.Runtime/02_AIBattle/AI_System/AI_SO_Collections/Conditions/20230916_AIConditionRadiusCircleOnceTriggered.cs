/*
 * Proximity condition that latches: once the player has been within distance of an unhit enemy
 * inside its field, later calls return true without repeating the area or distance tests, until
 * Setup or Reset clears the latch.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Condition/Radius Circle Once Triggered", fileName = "AI_Condition_RadiusCircle_OnceTriggered")]

    // AI Condition Radius Circle yang akan mentriggered event hanya sekali pada perjalannya
    
    public class AIConditionRadiusCircle_OnceTriggered : AICondition, IConditionRadiusCircle
    {
        [SerializeField] private float distance;
        private bool hasBeenTriggered;
        
        public override void Setup()
        {
            hasBeenTriggered = false;
        }
        
        /*
         Checker jika ditemukan character player yang telah mati dan distance 
         */
        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
            if (_player.IS_DIED || _player.IsColliderEnable == false)
            {
                return false;
            }
            
            // The latch skips the area and distance tests, but the dead or collider-disabled check
            // above still runs first and can return false.
            if (hasBeenTriggered)
            {
                return true;
            }
            
            if (IsPlayerOutsideArea(_enemy, _player))
            {
                return false;
            }
            
            var mEnemy = new Vector2(_enemy.POSITION.x, _enemy.POSITION.y);
            var mPlayer = new Vector2(_player.POSITION.x, _player.POSITION.y);
            // Measured on x and y only; e.g. distance 2 with enemy (0,0) and player (1,1) gives
            // about 1.41, which sets the latch.
            var mResult = Vector3.Distance(mEnemy, mPlayer) <= distance && _enemy.IsHitted == false;

            if (hasBeenTriggered == false && mResult == true)
            {
                hasBeenTriggered = true;
            }
            
            return mResult;
        }

        public float GetDistance()
        {
            return distance;
        }

        public override void Reset()
        {
            hasBeenTriggered = false;
        }
    }
}
