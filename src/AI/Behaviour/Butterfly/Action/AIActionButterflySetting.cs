/*
 * Settings action for a butterfly: Setup stores the ButterflyManager area index for the
 * butterfly's current position, and Run keeps the butterfly still by moving it with a zero vector.
 */
using UnityEngine;
using ChemistBattleAI;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Butterfly/Butterfly Settings", fileName = "AI_Action_Butterfly_Settings")]
    public class AIActionButterflySetting : AIAction
    {
        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
        }

        public override void Setup()
        {
            enemy.INDEX_POSITION = ButterflyManager.Instance.GET_INDEX_IN_AREA(enemy.POSITION);
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            enemy.Move(Vector2.zero);
        }

        public override void Reset()
        {

        }
    }
}
