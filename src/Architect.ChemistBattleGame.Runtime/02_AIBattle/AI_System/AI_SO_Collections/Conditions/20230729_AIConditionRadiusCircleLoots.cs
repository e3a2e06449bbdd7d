using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Condition/Radius Circle Loots", fileName = "AI_Condition_RadiusCircle_Loots")]

    // AI Condition untuk mengecek apakah player berada di sekitar area enemy atau NPC
    
    public class AIConditionRadiusCircle_Loots : AICondition, IConditionRadiusCircle
    {
        [SerializeField] private float distance;
        
        public override void Setup()
        {
        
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
            
            if (IsPlayerOutsideArea(_enemy, _player))
            {
                return false;
            }
            
            // Inclusive 2D distance. A hit enemy never passes, so the check waits until IsHitted
            // clears.
            var mEnemy = new Vector2(_enemy.POSITION.x, _enemy.POSITION.y);
            var mPlayer = new Vector2(_player.POSITION.x, _player.POSITION.y);
            // Jarak MC dengan posisi player.
            return Vector3.Distance(mEnemy, mPlayer) <= distance && _enemy.IsHitted == false;
            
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
