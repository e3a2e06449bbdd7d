/*
 * Plays a single torso sprite animation for an NPC. PlayAnimation picks the animation and resets
 * timing. UPDATE, called each frame with the facing direction, sets a depth, steps the frame
 * through the base Play, and draws it with the NPC's per-animation layer. When elapsed time
 * reaches the duration, FinishedAnimation raises OnCompleteAnimation and Reset restarts from frame
 * 0; a non-looping animation also sets IS_STOP, so UPDATE does nothing until PlayAnimation is
 * called again. INIT must run before drawing, since the layer lookup uses the NPC it stores.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CharacterChemist.Animation
{
    public class CharacterAnimationNPC : CharacterAnimationBase
    {
        [Header("Character Part Animation")]
        [SerializeField] private CharacterPartAnimation partAnimation_Torso;

        [Header("Character Sprite Data List")]
        [SerializeField] private SpriteDataAnimatorList Data_TorsoList;

        /// <summary>
        /// Animations listed here get DEPTH as the torso layer in SetLayering; all others get 0.
        /// </summary>
        [Header("Depth")]
        [SerializeField] private List<GlobalEnum.TypeAnimation> animDepthList;

        //set layer into negative value
        private const float DEPTH = -5f;

        #region declaration for custom type
        private NPC npc;
        #endregion

        private WaypointEnum.WaypointType _waypointType;

        public event System.Action OnCompleteAnimation;

        /// <summary>
        /// Does not call the base INIT, so selectedAnimation and animState keep their defaults. The
        /// passed character must be an NPC, or the cast throws.
        /// </summary>
        public override void INIT(MainCharacter _mainChar)
        {
            npc = (NPC)_mainChar;
        }

        #region Play Animation
        /// <summary>
        /// Requesting the animation already playing keeps its frame and time and only updates the
        /// stop flag and looping. Any other animation looks up its setting and restarts at frame 0.
        /// </summary>
        public void PlayAnimation(GlobalEnum.TypeAnimation selectedAnimation, bool _isLooping = true)
        {
            if (IS_STOP)
                IS_STOP = false;

            isLooping = _isLooping;

            if (currentAnimation == selectedAnimation)
                return;

            currentAnimation = selectedAnimation;
            selectedSetting = dataSetting.GetSetting(currentAnimation);
            Reset();
        }

        public void PlayAnimation(GlobalEnum.TypeAnimation selectedAnimation, GlobalEnum.Direction direction, bool _isLooping = true)
        {
            if (IS_STOP)
                IS_STOP = false;

            isLooping = _isLooping;

            if (currentAnimation == selectedAnimation)
                return;


            if (direction == GlobalEnum.Direction.None)
                direction = GlobalEnum.Direction.Bottom;

            currentAnimation = selectedAnimation;
            selectedSetting = dataSetting.GetSetting(currentAnimation);
            Reset();
        }
        #endregion

        public void UPDATE(GlobalEnum.Direction currentDirection)
        {
            if (IS_STOP)
                return;

            base.UPDATE();

            float delta = Time.deltaTime;
            // While the waypoint type is RUN, timing uses the Run animation's duration even if
            // another animation is selected, but the frame count still comes from selectedSetting.
            float durationAnimation = _waypointType == WaypointEnum.WaypointType.RUN ? dataSetting.GetSetting(GlobalEnum.TypeAnimation.Run).durationAnimation : selectedSetting.durationAnimation;

            //call this function first
            SetLayering(currentDirection);
            Play(currentDirection, delta, durationAnimation, selectedSetting.totalFrame);
        }

        //override base "Play"
        protected override void Play(GlobalEnum.Direction dir, float delta, float durationAnimation, int totalFrame)
        {
            base.Play(dir, delta, durationAnimation, totalFrame);
            PlayPerPartNPC(dir, delta, partAnimation_Torso, Data_TorsoList,
                frame);

            // Example: with a 0.8s duration, the tick where t reaches 0.8 ends the cycle, fires
            // completion, and Reset puts frame and t back to 0.
            if (t >= durationAnimation)
            {
                FinishedAnimation();
                Reset();
            }
        }

        public void PlayPerPartNPC(GlobalEnum.Direction dir, float t, CharacterPartAnimation partAnimation, SpriteDataAnimatorList spriteDataAnim,
       int selectedFrame, List<SpriteLayeringCustomDetails> listLayerCustom = null)
        {
            if (partAnimation != null && spriteDataAnim != null)
            {
                SpriteDataAnimator currentAnim = spriteDataAnim.GetData(currentAnimation);
                bool isActivePart = partAnimation.IsActive;

                if (currentAnim != null)
                {
                    // After drawing, the part layer is set from NPCManager's layer setting for
                    // this NPC's ID and animation. Because UPDATE calls SetLayering first, this
                    // value follows the DEPTH-or-zero one whenever the part has data for the
                    // animation.
                    partAnimation.PlayAnimation(dir, currentAnim, selectedFrame, listLayerCustom);

                    //this is the main function to change Sprite Renderer layer
                    partAnimation.SetPartLayer(NPCManager.NPC_LAYER_SETTNG.GetLayerValue(npc.GetNpcID, currentAnimation));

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

        /// <summary>
        /// Unlike the base, isAnimate is left unchanged. A non-looping animation is stopped before
        /// listeners are notified, so a handler can start another animation.
        /// </summary>
        protected override void FinishedAnimation()
        {
            if (!isLooping)
                IS_STOP = true;

            OnCompleteAnimation?.Invoke();
        }

        protected override void SetLayering(GlobalEnum.Direction dir)
        {
            partAnimation_Torso.SetPartLayer(animDepthList.Contains(currentAnimation) ? DEPTH : 0f);
        }

        /// <summary>
        /// Ignores totalFrame and uses selectedSetting.totalFrame, so selectedSetting must be set
        /// before the first Reset. The torso part is reset only when it is assigned.
        /// </summary>
        public override void Reset(int totalFrame = 0)
        {
            base.Reset(selectedSetting.totalFrame);
            if (partAnimation_Torso != null)
                partAnimation_Torso.Reset();
        }

        #region Getter
        public GlobalEnum.TypeAnimation GetCurrentAnimationState { get { return currentAnimation; } }
        /// <summary>
        /// UPDATE reads this to choose the duration, so a change takes effect on the next tick.
        /// </summary>
        public WaypointEnum.WaypointType waypointType { get { return _waypointType; } set { _waypointType = value; } }

        public CharacterPartAnimation PartAnimation_Torso { get { return partAnimation_Torso; } }
            #endregion
    }
}
