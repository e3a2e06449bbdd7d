/*
 * Flies the enemy away from the player. The first Run fixes the direction from the player toward
 * the enemy and hides the shadow, and every Run then moves and faces that way at a random extra
 * speed picked in Init. Init records the shadow's starting scale and local position; ResizeShadow
 * lerps away from them and Reset restores them.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    [CreateAssetMenu(menuName = "Battle/AI Action/Bird flying", fileName = "AI_Action_Bird_flying")]
    public class AIActionFlyingBird : AIAction
    {
        private bool isSet;
        private float currentAngle;
        private float extraSpeed;
        private float durHideSize, tSize;
        Vector3 defSize, tarSize, defPos, tarPos;
        public override void Init(Enemy _enemy)
        {
            base.Init(_enemy);
            isSet = false;
            tSize = 0;
            durHideSize = 2f;
            defSize = enemy.Shadow.localScale;
            tarSize = Vector3.zero;

            defPos = enemy.Shadow.localPosition;
            // The shrink target sits 20 units below the shadow's starting local position.
            tarPos = defPos + new Vector3(0, -20, 0);
            // The int overload of Random.Range gives a whole number from 40 to 99.
            extraSpeed = UnityEngine.Random.Range(40, 100);
        }

        public override void Setup()
        {
            base.Setup();
        }

        public override void Run(Enemy _enemy, PlayerCharacter _player)
        {
            if (enemy.ExtraSpeed != extraSpeed)
                enemy.ExtraSpeed = extraSpeed;

            if (!isSet)
            {
                isSet = true;
                currentAngle = Mathf.Atan2(enemy.POSITION.y - _player.POSITION.y, enemy.POSITION.x - _player.POSITION.x) * 180 / Mathf.PI;
                dir = DegreeToVector2(currentAngle);
                enemy.Shadow.gameObject.SetActive(false);
            }

            Move(dir);
            SetDirection(dir);
        }

        /// <summary>
        /// Over durHideSize seconds, shrinks the shadow to zero scale and slides it down. For
        /// example, with delta 0.5 the fraction reaches 1 after four calls, and the next call hides
        /// the shadow and restores its scale and position. Does nothing while the shadow is hidden.
        /// </summary>
        private void ResizeShadow(float delta)
        {
            if (!enemy.Shadow.gameObject.activeSelf)
                return;

            if (tSize < durHideSize)
            {
                tSize += delta;
                enemy.Shadow.localScale = Vector3.Lerp(defSize, tarSize, tSize / durHideSize);
                enemy.Shadow.localPosition = Vector3.Lerp(defPos, tarPos, tSize / durHideSize);
            }
            else
            {
                enemy.Shadow.gameObject.SetActive(false);
                tSize = 0f;
                enemy.Shadow.localScale = defSize;
                enemy.Shadow.localPosition = defPos;
            }
        }

        public override void Reset()
        {
            isSet = false;
            tSize = 0f;
            enemy.ExtraSpeed = 0f;
            enemy.Shadow.localScale = defSize;
            enemy.Shadow.localPosition = defPos;
        }
    }
}
