/*
 * Passes when the enemy is within a set distance of the bait and is not currently hit.
 */
using UnityEngine;
namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Condition/Fish/Radius", fileName = "AI_Condition_Fish_Radius")]
    public class AIConditionFishRadius : AICondition, IConditionRadiusCircle
    {
        [SerializeField] private float distance;

        public override void Setup() { }

        public override bool Fulfilled(Enemy _enemy, PlayerCharacter _player)
        {
            if (FishingController.Instance == null) return false;

            // Only x and y are compared. Both points have z at zero when converted to Vector3, so
            // depth is ignored.
            var playerPos2D = new Vector2(_enemy.POSITION.x, _enemy.POSITION.y);
            var magnetPos2D = new Vector2(FishingController.Instance.Bait.transform.position.x, FishingController.Instance.Bait.transform.position.y);
            var distance = Vector3.Distance(playerPos2D, magnetPos2D);

            // The local distance hides the field, which is why the threshold is read through this.
            // Example: enemy at (0,0), bait at (3,4) and threshold 3 gives 5 > 3, so it fails.
            return (distance <= this.distance) && (!_enemy.IsHitted);
        }

        /// <summary>
        /// Exposes the threshold through IConditionRadiusCircle.
        /// </summary>
        public float GetDistance()
        {
            return distance;
        }

        public override void Reset() { }
    }
}
