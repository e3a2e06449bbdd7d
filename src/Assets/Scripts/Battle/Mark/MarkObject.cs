/*
 * A pooled ground mark. Init sets scale, position and the first sprite at startColor. UPDATE then
 * advances through numbered sprites over data.duration when multiple sprites are used, fades the
 * colour from startColor to endColor over data.fadeOutTime, and finally resets itself to the pool.
 * Init is ignored while the mark is playing.
 */
using UnityEngine;
using Sirenix.OdinInspector;

namespace ChemistBattleAI
{
    public class MarkObject : MonoBehaviour, IUpdate
    {
        private readonly Vector3 offset = new Vector3(0, 0, -10);


        private MarkPoolingController controller;

        [SerializeField]
        private Color startColor, endColor;

        private SpriteRenderer render;
        private Transform trans;

        private float t, tDur, tFadeOut;
        private bool isPlay;
        private float div;
        /// <summary>
        /// The number of the sprite currently shown. Sprites are numbered from 1.
        /// </summary>
        private int countermultiple;

        [SerializeField]
        private MarkData data;

        public void SetController(MarkPoolingController c)
        {
            controller = c;
        }
        /// <summary>
        /// A zero scale, which is the default, means unit scale. The offset is added to targetPos
        /// together with data.offset.
        /// </summary>
        public void Init(MarkData _data, Vector3 targetPos, Vector3 offset = default(Vector3), Vector3 scale = default(Vector3))
        {
            if (isPlay)
            {
                return;
            }

            data = _data;
            trans = transform;
            render = GetComponent<SpriteRenderer>();
            t = 0;
            tDur = 0;
            tFadeOut = 0;

            if (scale != Vector3.zero)
            {
                trans.localScale = scale;
            }
            else
            {
                trans.localScale = Vector3.one;
            }

            trans.position = targetPos + offset + data.offset;


            // In multi-sprite mode, the name is the prefix plus 1, 2, and so on. div is the time
            // per sprite: for example, a 1 s duration with 4 sprites switches to sprites 2, 3 and
            // 4 at 0.25, 0.5 and 0.75 s.
            countermultiple = 1;
            if (data.useMultile)
            {
                render.sprite = ChemistTextureAtlasManager.GET_SPRITE(data.prefixSpriteName + countermultiple.ToString());
                div = data.duration / data.totalSprite;
            }
            else
            {
                render.sprite = ChemistTextureAtlasManager.GET_SPRITE(data.prefixSpriteName);
            }


            render.color = startColor;
            gameObject.SetActive(true);
            isPlay = true;

        }

        public void UPDATE()
        {
            if (!isPlay) return;
            t += Time.deltaTime;

            // The mark lives for duration plus fadeOutTime, and then it resets.
            if (t <= data.duration + data.fadeOutTime)
            {
                if (tDur < data.duration)
                {
                    tDur += Time.deltaTime;
                    // At most one sprite advance per frame. It stops at totalSprite.
                    if (data.useMultile && countermultiple < data.totalSprite && tDur >= div * countermultiple)
                    {
                        countermultiple++;
                        render.sprite = ChemistTextureAtlasManager.GET_SPRITE(data.prefixSpriteName + countermultiple.ToString());
                    }
                }
                else
                {
                    tFadeOut += Time.deltaTime;
                    // The fade runs from startColor to endColor as tFadeOut goes from 0 to
                    // fadeOutTime.
                    render.color = Color.Lerp(startColor, endColor, tFadeOut / data.fadeOutTime);
                }
            }
            else
            {
                Reset();
            }
        }

        /// <summary>
        /// Clears the sprite and timers, parks the mark at the origin, deactivates it and returns
        /// it to the controller.
        /// </summary>
        public void Reset()
        {
            isPlay = false;
            render.sprite = null;
            trans.position = Vector3.zero;

            t = 0;
            tDur = 0;
            tFadeOut = 0;
            gameObject.SetActive(false);
            if (controller != null)
            {
                controller.ResetUnusedObject(this);
            }
        }
    }
}
