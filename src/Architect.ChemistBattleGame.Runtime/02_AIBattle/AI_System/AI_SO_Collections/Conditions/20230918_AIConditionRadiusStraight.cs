/*
 * Line-of-sight condition: it casts a line from the enemy a fixed range along the enemy's current
 * facing and is true when anything on the main character layer is hit and the enemy is not flagged
 * as hit. Setup must run first to build the layer mask from StaticText.LAYER_MAIN_CHARACTER.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Condition/Radius Straight", fileName = "AI_Condition_RadiuStraight")]

    // AI Condition untuk mengecek apakah player lurus dengan enemy 
    
    public class AIConditionRadiusStraight : AICondition, IConditionRadiusStraight
    {
        [SerializeField] private float range;
        private Vector3 tarPos;
        private int mcLayerMask;

        private bool spotted;
        
        public override void Setup()
        {
            // Turns the layer index into a single-bit mask for the Physics2D query.
            mcLayerMask             = 1 << LayerMask.NameToLayer(StaticText.LAYER_MAIN_CHARACTER);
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

            var TargetPos       = Vector3.zero;
            // Cleared on every call so that an earlier sighting does not carry over.
            spotted             = false;
            RaycastHit2D[] hits;
            var direction       = _enemy.CurrentDirection;

            switch (direction)
            {
                case GlobalEnum.Direction.Top:
                    TargetPos       = new Vector3(_enemy.POSITION.x, _enemy.POSITION.y + range, _enemy.POSITION.z);
                    break;
                
                case GlobalEnum.Direction.Right:
                    TargetPos       = new Vector3(_enemy.POSITION.x + range, _enemy.POSITION.y, _enemy.POSITION.z);
                    break;
                
                case GlobalEnum.Direction.Left:
                    TargetPos       = new Vector3(_enemy.POSITION.x - range, _enemy.POSITION.y, _enemy.POSITION.z);
                    break;
                
                // Any facing other than Top, Right or Left casts downward; e.g. enemy at (1,2)
                // with range 5 facing Right ends the line at (6,2).
                default:
                    TargetPos       = new Vector3(_enemy.POSITION.x, _enemy.POSITION.y-range, _enemy.POSITION.z);
                    break;
            }
            
            // Menggunakan Raycast ke Direction Player
            hits                = Physics2D.LinecastAll(_enemy.POSITION, 
                TargetPos, 
                mcLayerMask);

            // Any hit at all marks the player as spotted, and each collider's name is also written
            // to the log.
            for (var index = 0; index < hits.Length; index++)
            {
                Debug.Log(hits[index].collider.name);
                spotted         = true;
            }
            
            return spotted && _enemy.IsHitted == false;
        }

        public float GetRange()
        {
            return range;
        }

        public override void Reset()
        {
            
        }
    }
}
