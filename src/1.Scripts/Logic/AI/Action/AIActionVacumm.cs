/*
 * Pulls the player toward a standing enemy while it shows a repeating particle effect. Init caches
 * the enemy's circle collider and its radius. Setup shrinks the radius to 15 and spawns the first
 * particle. Run respawns the particle whenever its duration plus durParticleOffset passes. When
 * the player is within distanceVacumm, Run moves the player along the line toward the enemy at a
 * curve-shaped speed. Reset puts the saved radius back.
 */
using Spine;
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Vacumm", fileName = "AI_Action_Vacumm_")]
    public class AIActionVacumm : AIAction
    {
        public float distanceVacumm = 100;
        /// <summary>
        /// Collider radius used while the action runs; the original radius is put back in Reset.
        /// </summary>
        private readonly float targetRadius = 15f;

        public GlobalEnum.ParticleID particleID;
        public Vector3 offsetParticle;
        private Vector2 dirMove;

        public AnimationCurve curve;
        private CircleCollider2D colliderCircle;
        private float defaultRadius = 0;

        /// <summary>
        /// Extra seconds added to the particle's own duration before it is spawned again.
        /// </summary>
        public float durParticleOffset;

        private float durParticle;
        private float t;
        /// <summary>
        /// Written on every Run as the current enemy-to-player distance, so any value set on the
        /// asset is overwritten.
        /// </summary>
        public float distanceMax;
        public float distanceMinimum;
        /// <summary>
        /// Divides the distance ratio before the curve reads it.
        /// </summary>
        public float bagi;
        public float vacummSpeed;

        public float resultCurve;
        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
            colliderCircle = _enemy.gameObject.GetComponent<CircleCollider2D>();
            defaultRadius = 0f;
            // Init must run before Setup and Reset, which both use colliderCircle and this saved
            // radius.
            defaultRadius = colliderCircle.radius;
            t = 0;
        }

        public override void Setup()
        {
            base.Setup();
            colliderCircle.radius = targetRadius;

            // Adding the offset to the pooled particle's duration lets the effect repeat with a
            // gap, or overlap if the offset is negative.
            durParticle = durParticleOffset + BattleController.Instance.particlePoolingController.GetDurationParticle(particleID);
            BattleController.Instance.particlePoolingController.SpawnParticle(particleID,enemy.POSITION + offsetParticle,default,default,GlobalEnum.LayerSortingOrderType.AboveObject);

            t = 0;
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            Move(Vector2.zero);
            t += Time.deltaTime;
            if (t > durParticle)
            {
                t = 0;
                BattleController.Instance.particlePoolingController.SpawnParticle(particleID,enemy.POSITION + offsetParticle,default,default,GlobalEnum.LayerSortingOrderType.AboveObject);
            }

            distanceMax = Vector3.Distance(_enemy.POSITION, _player.POSITION);

            if (distanceMax < distanceVacumm)
            {
                // Atan2 of enemy minus player gives the angle pointing from the player to the
                // enemy, so moving along it pulls the player inward.
                float angle = Mathf.Atan2(_enemy.POSITION.y - _player.POSITION.y, _enemy.POSITION.x - _player.POSITION.x) * 180 / Mathf.PI;

                dirMove = DegreeToVector2(angle);

                // Example: distance 80, distanceMinimum 20 and bagi 4 give 80 / 20 / 4 = 1, the
                // curve's input at that range.
                resultCurve = (distanceMax / distanceMinimum) / bagi;

                // Mathf.Lerp clamps its factor to 0–1, so the pull is never faster than half the
                // player's move speed.
                vacummSpeed = Mathf.Lerp(0, _player.MoveSpeed / 2, curve.Evaluate(resultCurve));
    
                float newPosX = _player.transform.localPosition.x + dirMove.x * (vacummSpeed * Time.deltaTime);
                float newPosY = _player.transform.localPosition.y + dirMove.y * (vacummSpeed * Time.deltaTime);
                
                // Formula Z pos
                float derajatDepan = 10f;
                // Depth follows the new y, divided by 10, plus the player's offset y divided by
                // 10. For example, y 200 with offset y 20 gives z 22.
                float newPosZ = (newPosY / derajatDepan) + (_player.OffsetPosition.y / derajatDepan);
    
                _player.transform.localPosition = new Vector3(newPosX, newPosY, newPosZ);    
            }
        }

        public override void Reset()
        {
            colliderCircle.radius = defaultRadius;
        }
    }
}
