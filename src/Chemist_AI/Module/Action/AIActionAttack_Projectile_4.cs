/*
 * Holds the enemy in place and nothing else: Run passes a zero vector to Move on every call, Init
 * and Setup only defer to the base class, and Reset has nothing to restore.
 */
using System;
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Attack Projectile 4", fileName = "AI_Action_Attack_Projectile_4")]
    public class AIActionAttack_Projectile_4 : AIAction
    {

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
        }

        public override void Setup()
        {
            base.Setup();

        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            Move(Vector2.zero);
        }

        public override void Reset()
        {
        }
    }
}
