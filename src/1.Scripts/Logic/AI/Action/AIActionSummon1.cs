/*
 * Summons four copies of one monster next to the enemy when the action starts, then keeps the
 * enemy still. Each copy gets the same spot, offset by (10, 10) from the enemy, and its own loop
 * index 0 to 3. Reset does nothing, so the summons stay after the action ends.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Summon1", fileName = "AI_Action_Summon1_")]
    public class AIActionSummon1 : AIAction
    {
        public MonsterEnum.MonsterID summonID;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
        }

        public override void Setup()
        {
            base.Setup();
            Vector3 position = new Vector3(enemy.POSITION.x, enemy.POSITION.y, enemy.POSITION.z);
            // All four copies get this same position. Only the index passed as the last argument
            // tells them apart.
            position += new Vector3(10f, 10f, 0f);
            for (var j = 0; j < 4; j++)
            {
                BattleController.Instance.enemyPoolingController.SpawnEnemyQuick(
                    BattleController.Instance.enemyPoolingController.GetEnemyData(summonID), enemy.FIELD_ID, position,
                    j);
            }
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
