/*
 * Drives frame-based sprite animation for a character. A subclass picks an animation and calls
 * Reset with its frame count. Each tick it then calls Play to step the frame index by elapsed
 * time, and PlayPerPart to push that frame to a body part. Reset and Play share the timing state
 * (t, frame, currentPerTime, addPerTime), so Reset must run before Play for each new animation.
 * The input-disable properties read selectedSetting, which this class never assigns, so a subclass
 * has to set it first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace CharacterChemist.Animation
{
    public class CharacterAnimationBase : MonoBehaviour
    {        
        [SerializeField] protected GameObject rootPart;


        //for animation into folders
        [Header("Settings And Layers")]
        [SerializeField] protected SpriteDataSettings dataSetting;
        [SerializeField] protected List<SpriteLayering> listSpriteLayering;

        //for animation
        protected bool isAnimate;
        protected int frame;
        /// <summary>
        /// Seconds elapsed in the current animation; Play adds each tick's delta and Reset sets it
        /// back to zero.
        /// </summary>
        protected float t;
        /// <summary>
        /// Next threshold, as a fraction of the duration, that t must reach before frame advances.
        /// </summary>
        protected float currentPerTime = 0f;
        /// <summary>
        /// Fraction of the duration each frame spans, 1 / totalFrame, set by Reset.
        /// </summary>
        protected float addPerTime;
        protected Vector3 originalPosition;

        //animation state
        protected GlobalEnum.AnimState _animState;
        protected GlobalEnum.TypeAnimation currentAnimation;
        protected GlobalEnum.TypeAnimation selectedAnimation;


        protected SpriteDataSettingsDetail selectedSetting;
        protected bool isStop;
        protected bool isLooping;

        public GlobalEnum.TypeAnimation CurrentAnimation { get { return currentAnimation; } set { currentAnimation = value; } }
        public bool IS_STOP { get { return isStop; } set { isStop = value; } }
        public GlobalEnum.TypeAnimation SelectedAnimation { get { return selectedAnimation; } }
        public int CurrentFrame { get { return frame; } }

        public GlobalEnum.AnimState animState
        {
            get { return _animState; }
            set { _animState = value; }
        }

        public List<SpriteLayering> ListSpriteLayering { get { return listSpriteLayering; } }
        public bool IsAnimate { get { return isAnimate; } set { isAnimate = value; } }
        public SpriteDataSettingsDetail SelectedSetting { get { return selectedSetting; } }
        public bool DisableInputHorizontal { get { return selectedSetting.disableHorizontal; } }
        public bool DisableInputVertical { get { return selectedSetting.disableVertical; } }
        public bool DisableInputButtons { get { return selectedSetting.disableButtons; } }

        protected int lastFrame = -1;

        /// <summary>
        /// Reads the duration from dataSetting for any animation, not only the one currently
        /// playing.
        /// </summary>
        public float GetDurationAnimation(GlobalEnum.TypeAnimation anim)
        {
            return dataSetting.GetSetting(anim).durationAnimation;
        }

        public virtual void INIT(MainCharacter _mainChar)
        {
            selectedAnimation = GlobalEnum.TypeAnimation.Idle;
            _animState = GlobalEnum.AnimState.NORMAL;

            t = 0f; //set animatio base per time 
        }
        public virtual void UPDATE()
        {

        }

        /// <summary>
        /// Draws the given frame of currentAnimation, not of a passed animation, on one part. If
        /// the data list has no entry for that animation, the part is hidden; otherwise it is shown
        /// if it was hidden.
        /// </summary>
        public void PlayPerPart(GlobalEnum.Direction dir, float t, CharacterPartAnimation partAnimation, SpriteDataAnimatorList spriteDataAnim,
            int selectedFrame, List<SpriteLayeringCustomDetails> listLayerCustom = null)
        {
            if (partAnimation != null && spriteDataAnim != null)
            {
                SpriteDataAnimator currentAnim = spriteDataAnim.GetData(currentAnimation);
                bool isActivePart = partAnimation.IsActive;

                if (currentAnim != null)
                {
                    partAnimation.PlayAnimation(dir, currentAnim, selectedFrame, listLayerCustom);

                    if (!isActivePart)
                    {
                        partAnimation.SetActivePart(true);
                    }
                }
                else
                {
                    if (isActivePart)
                        partAnimation.SetActivePart(false);
                }
            }
        }

        public virtual IEnumerator HitAnimation()
        {
            yield return null;
        }

        /// <summary>
        /// Example: totalFrame 4 gives addPerTime 0.25 and a first threshold of 0.25, so frame 0
        /// shows for the first quarter of the duration.
        /// </summary>
        public virtual void Reset(int totalFrame = 0)
        {
            addPerTime = (1f / totalFrame);
            t = 0f;
            frame = 0;
            lastFrame = -1;
            currentPerTime = addPerTime;
        }

        protected virtual void SetLayering(GlobalEnum.Direction dir) {
         
        }

        /// <summary>
        /// Moves at most one frame per call and never past totalFrame - 1. Example with a 1s
        /// duration and 4 frames: frame becomes 1 once t reaches 0.25, 2 at 0.5, 3 at 0.75, then
        /// stays at 3 however large t grows.
        /// </summary>
        protected virtual void Play(GlobalEnum.Direction dir, float delta, float durationAnimation, int totalFrame)
        {
            t += delta;
            if (t / durationAnimation >= currentPerTime && frame < totalFrame - 1)
            {
                currentPerTime += addPerTime;
                frame++;
            }
        }

        /// <summary>
        /// The base version only clears isAnimate; overrides may replace this entirely.
        /// </summary>
        protected virtual void FinishedAnimation()
        {
            isAnimate = false;
        }
    }
}
