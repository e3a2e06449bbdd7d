/*
 * Pooled flipbook effect. Init applies a ParticleData entry, places the object and activates it.
 * UPDATE then swaps in sprites named by a prefix plus each listed index, at even steps across the
 * duration. Once the duration passes, Reset hides the object and returns it to its pooling
 * controller.
 */
using UnityEngine;

namespace ChemistBattleAI
{
    public class ParticleObject : MonoBehaviour, IUpdate
    {
        private ParticlePoolingController controller;

        private SpriteRenderer render;
        private string prefixNameSprite;
        private System.Collections.Generic.List<int> indexSprites;
        private Transform trans;
        private int index;
        private float t;
        private float duration;
        private float div;

        private bool isPlay;

        [SerializeField] private ParticleData data;

        private Vector3 offset = new Vector3(0, 0, -10);

        public void SetController(ParticlePoolingController c)
        {
            controller = c;
        }

        public void Init(ParticleData _data, Vector3 targetPos, Vector3 offset = default, Vector3 scale = default, bool _isFlip = false)
        {
            // Calls made while an animation is playing are ignored, so a busy instance cannot be
            // restarted.
            if (isPlay)
                return;
            data = _data;
            trans = transform;
            render = GetComponent<SpriteRenderer>();

            t = 0;
            index = 0;

            prefixNameSprite = data.prefixNameSprite;
            indexSprites = data.indexSprites;
            gameObject.layer = LayerMask.NameToLayer(data.layer);

            duration = data.duration;
            // div is the time per frame: a 0.5 second duration over 5 indices gives 0.1 seconds
            // each.
            div = duration / data.indexSprites.Count;

            // A zero scale, including the default value, means unscaled.
            if (scale != Vector3.zero)
            {
                trans.localScale = scale;
            }
            else
            {
                trans.localScale = Vector3.one;
            }

            if (data.isRandomRotate)
            {
                trans.localRotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(0, 360));
            }
            else
            {
                trans.localRotation = Quaternion.Euler(0, 0, 0);
            }

            render.flipX = _isFlip;

            // The offset parameter, not the field of the same name, is added here, so the default
            // places the effect exactly at targetPos.
            trans.position = targetPos + offset;

            gameObject.SetActive(true);

            isPlay = true;
        }

        public void UPDATE()
        {
            if (!isPlay)
                return;

            t += Time.deltaTime;

            if (t <= duration)
            {
                // Frame k appears once t reaches k times div. At most one frame advances per call,
                // and the index stops at the end of the list.
                if (t >= index * div && index != indexSprites.Count)
                {
                    render.sprite = ChemistTextureAtlasManager.GET_SPRITE(prefixNameSprite + indexSprites[index]);
                    index++;
                }
            }
            else
            {
                Reset();
            }
        }

        public void Reset()
        {
            isPlay = false;

            render.sprite = null;
            trans.position = Vector3.zero;
            gameObject.SetActive(false);

            if (controller != null)
                controller.ResetUnusedObject(this);
        }
    }
}
