/*
 * The enemy stands still and turns toward the player on every Run, and a configured particle is
 * spawned at its position once per activation.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Charge", fileName = "AI_Action_Charge")]
    public class AIActionCharge : AIAction
    {
        [SerializeField] GlobalEnum.ParticleID spawnParticleID;
        
        private bool isShow;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
            isShow = false;
        }

        public override void Setup()
        {
            base.Setup();
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            // isShow limits the particle to the first Run until Reset; an ID of NONE skips
            // spawning entirely.
            if (!isShow && spawnParticleID != GlobalEnum.ParticleID.NONE)
            {
                isShow = true;
                BattleController.Instance.particlePoolingController.SpawnParticle(spawnParticleID, enemy.POSITION);
            }

            // Re-aimed on each Run so the facing follows the player during the charge.
            float angle = Mathf.Atan2(_player.POSITION.y - enemy.POSITION.y, _player.POSITION.x - enemy.POSITION.x) * 180 / Mathf.PI;
            dir = DegreeToVector2(angle);
            SetDirection(dir);
            Move(Vector2.zero);

        }

        public override void Reset()
        {
            isShow = false;
        }
    }
}
