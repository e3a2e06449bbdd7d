/*
 * Short lunge toward the player. Setup fixes the direction toward the player and faces it, and Run
 * moves only inside a time window and stands still outside it. With useSfxFly set, the saved sound
 * is stopped in Setup and played again in Reset.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Little Move", fileName = "AI_Action_LittleMove_")]
    public class AIActionLittleMove : AIAction
    {
        /// <summary>
        /// Both ends are compared with the seconds since Setup and are exclusive. For example,
        /// (0.2, 0.6) moves only while t is above 0.2 and below 0.6.
        /// </summary>
        [MinMaxSlider(0f,1f)] public Vector2 rangeActiveMovement = new Vector2(0, 1);
        [SerializeField] private float extraSpeed;
        public bool hideDust;
        [SerializeField] private Vector3 offsetDust;
        private float t;
        [Header("SFX")]
        public bool useSfxFly;
        public AudioEnum.SFXID sfxID;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
        }

        public override void Setup()
        {
            base.Setup();
            t = 0f;
            float nAngle = Mathf.Atan2(PlayerCharacter.Instance.POSITION.y - enemy.POSITION.y, PlayerCharacter.Instance.POSITION.x - enemy.POSITION.x) * 180 / Mathf.PI;
            dir = DegreeToVector2(nAngle);
            Move(dir);
            SetDirection(dir);

            if (useSfxFly)
            {
                Chemist_SFX.STOP_SFX_SAVED(sfxID, enemy.gameObject);
            }
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            t += Time.deltaTime;

            if (t > rangeActiveMovement.x && t < rangeActiveMovement.y)
            {
                if (enemy.ExtraSpeed != extraSpeed)
                    enemy.ExtraSpeed = extraSpeed;
                Move(dir);
                SetDirection(dir);

                // Spawns a dust particle on every Run inside the window, at the enemy's position
                // with offsetDust and scale (2,2,1), unless hideDust is set.
                if(!hideDust)
                    BattleController.Instance.particlePoolingController.SpawnParticle(GlobalEnum.ParticleID.particle_dust_dash_1, enemy.POSITION, offsetDust, new Vector3(2, 2, 1),0);
            }
            else
                Move(Vector2.zero);

        }

        public override void Reset()
        {
            if (useSfxFly)
            {
                Chemist_SFX.PLAY_SFX_SAVED(sfxID, enemy.gameObject);
            }

            t = 0;
            enemy.ExtraSpeed = 0f;
        }
    }
}
