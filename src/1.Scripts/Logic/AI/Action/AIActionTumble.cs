/*
 * Keeps the enemy still for the action and puts its shadow back afterwards. Init saves the
 * shadow's local position once. Reset writes that saved position back, so any shadow movement made
 * during the action is undone.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Tumble", fileName = "AI_Action__Tumble")]
    public class AIActionTumble : AIAction
    {
        private Vector3 defaultOffsetPos;

        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
            // This is saved in Init rather than in Setup, so Reset always goes back to the
            // position from when the action was first set up for this enemy.
            defaultOffsetPos = new Vector3(enemy.Shadow.localPosition.x, enemy.Shadow.localPosition.y,
                enemy.Shadow.localPosition.z);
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
            enemy.Shadow.localPosition = defaultOffsetPos;
        }
    }
}
