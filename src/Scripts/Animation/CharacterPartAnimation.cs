/*
 * Renders one body part of the layered character. `PlayAnimation` picks the sprite-name list for
 * the facing, loads the frame's sprite by name from `ChemistTextureAtlasManager`, mirrors the part
 * for `Right`, and may override its depth for that frame. Depth is the local z position;
 * `SetPartLayer` stores the default that per-frame overrides fall back to.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CharacterChemist.Animation
{
    public class CharacterPartAnimation : MonoBehaviour
    {
        #region PRIVATE PROPERTY 
        SpriteRenderer partSprite;
        [SerializeField] SpriteMask partSpriteMask;
        float defaultLayerPart;
        Vector3 tempScale;
        #endregion

        #region PUBLIC PROPERTY
        /// <summary>
        /// Fetches the `SpriteRenderer` on first access and caches it.
        /// </summary>
        public SpriteRenderer PartSprite
        {
            get
            {
                if (partSprite == null)
                    partSprite = this.gameObject.GetComponent<SpriteRenderer>();

                return partSprite;
            }
        }

        public bool IsActive { get => PartSprite.gameObject.activeSelf; }
        #endregion

        #region PUBLIC METHOD
        public void SetActivePart(bool isActive)
        {
            this.gameObject.SetActive(isActive);
        }

        /// <summary>
        /// Stores the z as the default and applies it at once.
        /// </summary>
        public void SetPartLayer(float yLayer)
        {
            defaultLayerPart = yLayer;
            SetLayer(defaultLayerPart);
        }

        #region PLAY ANIMATION
        /// <summary>
        /// Calling the `PartSprite` getter first fills the cached field used on the next line.
        /// </summary>
        private void SetLayer(float yLayer)
        {
            Vector3 localPosition = PartSprite.transform.localPosition;

            partSprite.transform.localPosition = new Vector3(localPosition.x, localPosition.y, yLayer);
        }

        /// <summary>
        /// `Left` and `Right` share one frame list, and any other direction changes nothing.
        /// </summary>
        public void PlayAnimation(GlobalEnum.Direction dir, SpriteDataAnimator spriteData, int selectedFrame, List<SpriteLayeringCustomDetails> listLayerCustom = null)
        {
            switch (dir)
            {
                case GlobalEnum.Direction.Top:
                    Run(dir, spriteData.AnimationTop, selectedFrame, listLayerCustom);
                    break;
                case GlobalEnum.Direction.Bottom:
                    Run(dir, spriteData.AnimationDown, selectedFrame, listLayerCustom);
                    break;
                case GlobalEnum.Direction.Right:
                case GlobalEnum.Direction.Left:
                    Run(dir, spriteData.AnimationRightLeft, selectedFrame, listLayerCustom);
                    break;
            }
        }

        private void Run(GlobalEnum.Direction dir, List<string> listSprite, int selectedFrame, List<SpriteLayeringCustomDetails> listLayerCustom = null)
        {
            // A frame index past the end of the list clears the sprite, hiding the part; the mask
            // follows the same rule.
            if (selectedFrame > listSprite.Count - 1)
                PartSprite.sprite = null;
            else
                PartSprite.sprite = ChemistTextureAtlasManager.GET_SPRITE(listSprite[selectedFrame]);

            if (partSpriteMask != null)
            {
                if (selectedFrame > listSprite.Count - 1)
                    partSpriteMask.sprite = null;
                else
                    partSpriteMask.sprite = ChemistTextureAtlasManager.GET_SPRITE(listSprite[selectedFrame]);
            }

            // The shared side frames show unflipped for `Left` and mirrored for `Right`; the scale
            // is written only when it differs.
            tempScale = new Vector3(dir == GlobalEnum.Direction.Right ? -1 : 1, 1, 1);
            
            if (partSprite.transform.localScale != tempScale)
                partSprite.transform.localScale = new Vector3(dir == GlobalEnum.Direction.Right ? -1 : 1, 1, 1);


            // The first custom entry matching this frame sets the z; with no match the default
            // returns. For example, entries {2 → 0.5} on frame 2 give z 0.5, and frame 3 gives the
            // default.
            if (listLayerCustom != null)
            {
                float lay = defaultLayerPart;
                for (int i = 0; i < listLayerCustom.Count; i++)
                {
                    if (listLayerCustom[i].selectedFrame == selectedFrame)
                    {
                        lay = listLayerCustom[i].orderLayer;
                        break;
                    }
                }

                SetLayer(lay);
            }
        }

        public void Reset()
        {

        }
        #endregion


        #endregion
    }
}
