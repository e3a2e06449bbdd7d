/*
 * Settings action for a duck: Setup records the DuckManager area index for its position and sets
 * the main renderer to sorting order -6 with duckMaterial, while Run keeps the duck still with a
 * zero move.
 */
using UnityEngine;
using ChemistBattleAI;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Duck/Duck Settings", fileName = "AI_Action_Duck_Settings")]
    public class AIActionDuckSetting : AIAction
    {
        public Material duckMaterial;
        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
        }

        public override void Setup()
        {
            enemy.INDEX_POSITION = DuckManager.Instance.GET_INDEX_IN_AREA(enemy.POSITION);
            ((Animal)enemy).anim.GetRenderMain.sortingOrder = -6;
            ((Animal)enemy).anim.GetRenderMain.material = duckMaterial;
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
