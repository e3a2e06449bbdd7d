/*
 * Settings action for a bird: Setup records the BirdManager area index for the bird's position and
 * swaps the main renderer's material to birdMaterial, while Run holds the bird in place with a
 * zero move.
 */
using UnityEngine;
using ChemistBattleAI;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Bird/Bird Settings", fileName = "AI_Action_Bird_Settings")]
    public class AIActionBirdSetting : AIAction
    {
        public Material birdMaterial;
        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
        }

        public override void Setup()
        {
            enemy.INDEX_POSITION = BirdManager.Instance.GET_INDEX_IN_AREA(enemy.POSITION);
            ((Animal)enemy).anim.GetRenderMain.material = birdMaterial;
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
