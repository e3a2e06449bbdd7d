/*
 * Hidden idle. Setup sets the enemy's animation alpha to 0, and every Run turns the collider off,
 * hides the shadow and asks Move for zero movement. Reset restores none of these.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Idle Night", fileName = "AI_Action_IdleNight_")]
    public class AIActionIdleNight : AIAction
    {
        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
        }

        public override void Setup()
        {
            base.Setup();
            enemy.enemyAnimation.SetAlpha(0f);
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            _enemy.SetCollider(false);
            if(enemy.Shadow.gameObject.activeSelf)
                enemy.Shadow.gameObject.SetActive(false);
            Move(Vector3.zero);
        }

        public override void Reset()
        {

        }
    }
}
