/*
 * Settings action for a fish. Init captures the sprite colour at 0.6 alpha. Setup applies that
 * colour, sets sorting order -7 and records the FishingController area index for the fish's
 * position, while Run holds the fish still through Move.
 */
using UnityEngine;
using ChemistBattleAI;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Fish/Fish Settings", fileName = "AI_Action_Fish_Settings")]
    public class AIActionFishSetting : AIAction
    {
        private Color defColor;
        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
            defColor = enemy.enemyAnimation.GetRenderMain.color;
            defColor.a = 0.6f;
        }

        public override void Setup()
        {
            enemy.enemyAnimation.GetRenderMain.sortingOrder = -7;
            enemy.enemyAnimation.GetRenderMain.color = defColor;
            enemy.INDEX_POSITION = FishingController.Instance.GET_INDEX_IN_AREA(enemy.POSITION);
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
