/*
 * Setup turns off the enemy's collider, activates its overlay, fixes an extra speed of 20, and
 * takes a movement direction from StaticParameter.VECTOR_DIRECTION at the enemy's INDEX_POSITION.
 * Run moves and faces along that direction, and Reset turns the overlay off and the collider back
 * on.
 */
using System;
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Cooldown", fileName = "AI_Action_Cooldown_")]
    public class AIActionCooldown : AIAction
    {
        float extraSpeed;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
        }

        public override void Setup()
        {
            base.Setup();
            enemy.SetCollider(false);            
            extraSpeed = 20;
            
            enemy.characterOverlay.IsActive(true, true);
            dir = StaticParameter.VECTOR_DIRECTION[enemy.INDEX_POSITION];
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            if (enemy.ExtraSpeed != extraSpeed)
            {
                enemy.ExtraSpeed = extraSpeed;
            }

            Move(dir);
            SetDirection(dir);
        }

        public override void Reset()
        {
            enemy.characterOverlay.IsActive(false, false);
            enemy.SetCollider(true);
        }
    }
}
