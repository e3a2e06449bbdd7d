/*
 * Band-distance condition: after the death, collider and field checks on the player, it is true
 * when the player's x-y distance to an unhit enemy lies between distanceMin and distanceMax
 * inclusive, and it records the last measured distance in tempDistance.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Condition/Radius Follow", fileName = "AI_Condition_RadiusFollow")]

    // AI Condition untuk mengecek apakah player berada di sekitar area enemy jika radius player melebihi radius yang ditentukan maka akan bergerak mengikuti player
    
    public class AIConditionRadiusFollow : AICondition
    {
        [SerializeField] private float distanceMin;
        [SerializeField] private float distanceMax;

        public float tempDistance;
        
        public override void Setup()
        {
        
        }
        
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
            
            var mEnemy = new Vector2(_enemy.POSITION.x, _enemy.POSITION.y);
            var mPlayer = new Vector2(_player.POSITION.x, _player.POSITION.y);
            
            // Jarak MC dengan posisi player.
            var mResult = Vector3.Distance(mEnemy, mPlayer) >= distanceMin &&
                          Vector3.Distance(mEnemy, mPlayer) <= distanceMax && _enemy.IsHitted == false;

            // Written only when the early checks pass, so tempDistance keeps its previous value on
            // calls that return early; e.g. min 2, max 6 and distance 4 returns true.
            tempDistance = Vector3.Distance(mEnemy, mPlayer);
            
            return mResult;
        }

        public override void Reset()
        {
            
        }
    }
}
