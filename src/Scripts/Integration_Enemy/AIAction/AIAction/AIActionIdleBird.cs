/*
 * Idle step for birds, which must be Animal instances. Setup moves a raised main renderer back to
 * local (0,0,-50) and sizes the shadow from the animal's data. Run turns the shadow back on if it
 * is hidden and calls the Animal Move with zero.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Bird Idle", fileName = "AI_Action_BIRD_Idle")]
    public class AIActionIdleBird : AIAction
    {
        public override void Init(Enemy _enemy) { base.Init(_enemy); }

        public override void Setup() 
        { 
            base.Setup();
            if (((Animal)enemy).anim.GetRenderMain.transform.localPosition.y > 0)
            {
                ((Animal)enemy).anim.GetRenderMain.transform.localPosition = new Vector3(0, 0, -50);
                ((Animal)enemy).Shadow.localScale = new Vector3(((Animal)enemy).Data.sizeShadow.x, ((Animal)enemy).Data.sizeShadow.y, 0);
            }
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            if(!((Animal)enemy).Shadow.gameObject.activeSelf)
                ((Animal)enemy).Shadow.gameObject.SetActive(true);
            ((Animal)enemy).Move(Vector2.zero);

        }

        public override void Reset() { }
    }
}
