/*
 * Wanders a fish inside its assigned fishing area and steers it back toward its spawn point when
 * it strays. Run checks the position against the area chosen by INDEX_POSITION. Leaving that area
 * resets the inherited timer t and re-rolls dir. For durReverse seconds the fish then swims toward
 * DefaultPos before taking the new heading. A separate timer drops a water ripple every 2 to 5
 * seconds.
 */
using GlobalEnum;
using UnityEngine;
using Sirenix.OdinInspector;
using Random = UnityEngine.Random;

namespace ChemistBattleAI
{
    [CreateAssetMenu(fileName = "AI_Action_Fish_Walk", menuName = "Battle/AI Action/Fish/Walk")]
    public class AIActionFishWalk : AIActionAnimal
    {
        [SerializeField]
        private float extraSpeed;

        [SerializeField]
        private float rangeStartDelayFindNewDirection = 0.5f;
        [SerializeField]
        private float rangeEndDelayFindNewDirection = 2f;

        private float tRandomSpawn;
        private float randomSpawnValue;
        /// <summary>
        /// Range in seconds, 2 to 5, between ripple effects.
        /// </summary>
        private Vector2 randomSpawnParticle = new Vector2(2f, 5f);

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
        }

        public override void Setup()
        {
            base.Setup();

            enemy.Shadow.gameObject.SetActive(true);

            tRandomSpawn = 0f;
            randomSpawnValue = Random.Range(randomSpawnParticle.x, randomSpawnParticle.y);

            dir = FungsiJagat.GetRandomVectorDir();
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            // Each frame spent outside the area keeps t at 0, so the return run lasts until the
            // fish is back inside, plus durReverse.
            if (!FishingController.Instance.IS_POSITION_IN_AREA(_enemy.POSITION, FishingController.Instance.GET_AREA_BY_INDEX(_enemy.INDEX_POSITION)))
            {
                t = 0f;

                dir = FungsiJagat.GetRandomVectorDir();
            }

            if (t < durReverse)
            {
                MoveBackToSpawnPoint();
                t += Time.deltaTime;
            }
            else
            {
                Move(dir);
                SetDirection(dir);
            }

            tRandomSpawn += Time.deltaTime;
            if (tRandomSpawn > randomSpawnValue)
            {
                tRandomSpawn = 0f;
                randomSpawnValue = Random.Range(randomSpawnParticle.x, randomSpawnParticle.y);

                BattleController.Instance.particlePoolingController.SpawnParticle(ParticleID.particle_water_Ripple, _enemy.POSITION, new Vector3(5f, 7f, 0f), Vector3.zero, 22);
            }
        }

        /// <summary>
        /// Builds the heading toward DefaultPos as a unit vector. From (3, 4) toward (0, 0),
        /// Atan2(-4, -3) is about -126.87 degrees, which gives (-0.6, -0.8).
        /// </summary>
        protected void MoveBackToSpawnPoint()
        {
            nAngle = Mathf.Atan2(enemy.DefaultPos.y - enemy.POSITION.y, enemy.DefaultPos.x - enemy.POSITION.x) * 180 / Mathf.PI;
            radian = nAngle * Mathf.Deg2Rad;
            tempDir = new Vector2(Mathf.Cos(radian), Mathf.Sin(radian));

            Move(tempDir);
            SetDirection(tempDir);
        }

        public override void Reset()
        {
            enemy.ExtraSpeed = 0f;
        }

        /// <summary>
        /// Empty, so the inherited hook changes nothing for this fish.
        /// </summary>
        protected override void ChangeNewDirectionMove()
        {
        }
    }
}
