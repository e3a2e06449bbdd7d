/*
 * Draws an enemy's current sprite. Show fetches the sprite by name from ChemistTextureAtlasManager
 * and, once Init has linked an Enemy, flips it horizontally for right-facing directions. SetAlpha
 * changes only the renderer's alpha, and Reset clears the sprite, flip and alpha.
 */
using UnityEngine;

namespace CharacterChemist
{
    public class EnemyAnimation : MonoBehaviour
    {
        [SerializeField] private SpriteRenderer renderMain;

        private Enemy enemy;

        public void Init(Enemy _enemy)
        {
            enemy = _enemy;
        }

        public void Show(string _spriteName)
        {
            renderMain.sprite = ChemistTextureAtlasManager.GET_SPRITE(_spriteName);

            // Without Init the sprite still changes, but the flip keeps its last value.
            if (enemy == null)
            {
                return;
            }

            GlobalEnum.Direction _dir = enemy.CurrentDirection;
            // Only Right, TopRight and RightBottom flip; every other direction shows the sprite
            // unmirrored.
            renderMain.flipX = (_dir == GlobalEnum.Direction.Right ||
                                _dir == GlobalEnum.Direction.TopRight ||
                                _dir == GlobalEnum.Direction.RightBottom);
        }

        public void SetAlpha(float _alpha)
        {
            Color _color = renderMain.color;
            _color.a = _alpha;
            renderMain.color = _color;
        }

        public void Reset()
        {
            renderMain.sprite = null;
            renderMain.flipX = false;
            SetAlpha(1f);
        }

        public SpriteRenderer GetRenderMain { get { return renderMain; } }
    }
}
