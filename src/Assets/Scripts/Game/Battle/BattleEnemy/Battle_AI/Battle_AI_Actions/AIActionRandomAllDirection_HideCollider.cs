/*
 * Random eight-way walker that makes the enemy invisible and moves it to the helper layer while
 * active, leaving a trail of particles. Setup shows the shadow, switches the layer and disables
 * the main renderer. Run wanders like the other walkers with extraSpeed applied and spawns trailID
 * at the enemy's position on a timer. Reset restores the enemy layer, the renderer and zero extra
 * speed.
 */
using UnityEngine;
using System.Collections.Generic;
using GlobalEnum;

namespace ChemistBattleAI
{
    [CreateAssetMenuAttribute(menuName = StaticText.BATTLE_AI_ACTION + "WalkHideCollider", fileName = StaticText.ASSET_AI_ACTION + "WalkHideCollider")]
    public class AIActionRandomAllDirection_HideCollider : AIAction
    {
        [SerializeField] private float extraSpeed;
        [SerializeField] private float rangeStartDelayFindNewDirection;
        [SerializeField] private float rangeEndDelayFindNewDirection;

        private float delay;
        private float tmpDelay;
        readonly private List<Direction> listDirectionCanMoved = new List<Direction>() {Direction.Top, Direction.TopRight, Direction.Right, Direction.RightBottom,
                                                                                        Direction.Bottom, Direction.BottomLeft, Direction.Left, Direction.LeftTop};
        /// <summary>
        /// A trailID of NONE turns the trail off; delaySpawnTrail is the number of seconds between
        /// spawns while moving.
        /// </summary>
        [Header("Sprites")]
        [SerializeField] private float delaySpawnTrail;
        [SerializeField] private ParticleID trailID;
        private float tDelaySpawnTrail;

        public AIActionRandomAllDirection_HideCollider() : base()
        {
            rangeStartDelayFindNewDirection = 0.5f;
            rangeEndDelayFindNewDirection = 2f;
        }

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
            delay = 0.1f;
            SetListDirectionCanMoved(listDirectionCanMoved);
        }

        public override void Setup()
        {
            base.Setup();
            enemy.Shadow.gameObject.SetActive(true);
            // Setup and Reset must stay paired: anything that skips Reset leaves the enemy on the
            // helper layer with its main renderer hidden.
            enemy.gameObject.layer = LayerMask.NameToLayer(StaticText.LAYER_HELPER);
            enemy.enemyAnimation.GetRenderMain.enabled = false;
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            tmpDelay += Time.deltaTime;
            if (enemy.raycastCharacterCircle.ListRestrictedToMoved.Contains(enemy.CurrentDirection))
            { tmpDelay = delay + 1; }

            if (tmpDelay > delay)
            {
                dir = GetRandomMoveDirection();
                tmpDelay = 0;
                delay = Random.Range(rangeStartDelayFindNewDirection, rangeEndDelayFindNewDirection);
            }

            if (enemy.ExtraSpeed != extraSpeed)
            {
                enemy.ExtraSpeed = extraSpeed;
            }

            Move(dir);
            SetDirection(dir);
            // The trail timer advances only while moving and keeps its count across stops.
            // Example: delaySpawnTrail 0.2 at a steady 60 fps spawns roughly every 12 to 13
            // frames, since the sum must exceed 0.2.
            if (dir != Vector3.zero && trailID != ParticleID.NONE)
            {
                tDelaySpawnTrail += Time.deltaTime;
                if (tDelaySpawnTrail > delaySpawnTrail)
                {
                    tDelaySpawnTrail = 0;
                    BattleController.Instance.particlePoolingController.SpawnParticle(trailID, enemy.POSITION);
                }
            }
        }

        public override void Reset()
        {
            enemy.ExtraSpeed = 0;
            enemy.gameObject.layer = LayerMask.NameToLayer(StaticText.LAYER_ENEMY);
            enemy.enemyAnimation.GetRenderMain.enabled = true;
        }

        protected override void ChangeNewDirectionMove()
        {
            // Cuts the next wait to 1 s.
            delay = 1;
        }
    }
}
