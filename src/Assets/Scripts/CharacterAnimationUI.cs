/*
 * Plays a layered character animation on its own clock, apart from game time. UI_PlayAnimation
 * takes an animation type, a facing direction and a collection of per-part sprite lists. It turns
 * on only the parts whose list is non-null, applies the sort layers for that direction and
 * restarts the timing. Each UPDATE call advances an unscaled timer, steps a frame index evenly
 * across the setting's duration, and passes the same direction, time and frame to charAnim for
 * each of the six parts. When the duration is reached the timer and frame wrap to zero, so the
 * animation loops. UI_PlayAnimation must run first, because isPlay starts false and
 * selectedSetting is only assigned there.
 */
using System.Collections.Generic;
using UnityEngine;
using CharacterChemist.Animation;
using Sirenix.OdinInspector;

namespace CharacterChemist.Animation.UI
{
    public class CharacterAnimationUI : MonoBehaviour , IUpdate
    {
        /// <summary>
        /// charAnim draws each part's frame; this component only decides the time, frame, direction
        /// and data passed to it.
        /// </summary>
        [SerializeField]
        private CharacterAnimationBase charAnim;

        /// <summary>
        /// SetLayering applies every entry whose Dir matches the direction, so if several entries
        /// match, the last one in the list wins.
        /// </summary>
        [SerializeField]
        private List<SpriteLayering> listSpriteLayering;

        [Header("Character Part Animation MC, NPC and PET")]
        [SerializeField]
        private CharacterPartAnimation partAnimation_Hair;
        [SerializeField]
        private CharacterPartAnimation partAnimation_Hat;
        [SerializeField]
        private CharacterPartAnimation partAnimation_Tools;
        [SerializeField]
        private CharacterPartAnimation partAnimation_Torso;
        [SerializeField]
        private CharacterPartAnimation partAnimation_Horse;
        [SerializeField]
        private CharacterPartAnimation partAnimation_Particle;

        [Header("Character Sprite Data List MC, NPC and PET")]
        [SerializeField]
        private SpriteDataAnimatorList Data_HairList;
        [SerializeField]
        private SpriteDataAnimatorList Data_HatList;
        [SerializeField]
        private SpriteDataAnimatorList Data_ToolsList;
        [SerializeField]
        private SpriteDataAnimatorList Data_TorsoList;
        [SerializeField]
        private SpriteDataAnimatorList Data_HorseList;
        [SerializeField]
        private SpriteDataAnimatorList Data_ParticleList;


        /// <summary>
        /// Holds the duration, frame count and optional custom layer for the current animation
        /// type. UPDATE and Reset both read it, so it must be set by UI_PlayAnimation before either
        /// runs.
        /// </summary>
        private SpriteDataSettingsDetail selectedSetting;

        private GlobalEnum.Direction dir;
        private int frame;
        /// <summary>
        /// Seconds since the current loop started; it is reset to zero at the end of each loop.
        /// </summary>
        private float t;
        /// <summary>
        /// The fraction of the duration at which the next frame step happens; it rises by
        /// addPerTime after each step.
        /// </summary>
        private float currentPerTime;
        /// <summary>
        /// The fraction of the duration that one frame lasts, which is 1 / totalFrame.
        /// </summary>
        private float addPerTime;
        private bool isPlay;

        public void UI_PlayAnimation(GlobalEnum.TypeAnimation typeAnimation, GlobalEnum.Direction direction, SpriteDataCollections collection)
        {
            charAnim.CurrentAnimation = typeAnimation;       

            this.dir = direction;
            selectedSetting = collection.dataSetting.GetSetting(typeAnimation);

            // These fields are replaced by the collection's lists. A part whose list is null is
            // switched off below but is still passed to PlayPerPart with that null list.
            Data_HairList = collection.Data_HairList;
            Data_HatList = collection.Data_HatList;
            Data_ToolsList = collection.Data_ToolsList;
            Data_TorsoList = collection.Data_TorsoList;
            Data_HorseList = collection.Data_HorseList;
            Data_ParticleList = collection.Data_ParticleList; 

            partAnimation_Hair.SetActivePart(collection.Data_HairList != null);
            partAnimation_Hat.SetActivePart(collection.Data_HatList != null);
            partAnimation_Tools.SetActivePart(collection.Data_ToolsList != null);
            partAnimation_Torso.SetActivePart(collection.Data_TorsoList != null);
            partAnimation_Horse.SetActivePart(collection.Data_HorseList != null);
            partAnimation_Particle.SetActivePart(collection.Data_ParticleList != null);

            // Reset divides by selectedSetting.totalFrame, so it has to come after selectedSetting
            // is assigned above.
            Reset();
            SetLayering(dir);
            isPlay = true;
        }

        public void UPDATE()
        {
            if (!isPlay)
                return;

            // Unscaled time keeps the animation running while Time.timeScale is zero.
            t += Time.unscaledDeltaTime;

            // Worked example with a duration of 1s and totalFrame 4: addPerTime is 0.25 and the
            // threshold starts at 0.25. Frame becomes 1 at t=0.25, 2 at 0.5 and 3 at 0.75, then
            // stays capped at 3. Frame rises by at most one per call, so after a long hitch it
            // catches up over the following calls.
            if (t / selectedSetting.durationAnimation >= currentPerTime)
            {
                if (frame < (selectedSetting.totalFrame - 1))
                {
                    currentPerTime += addPerTime;
                    frame++;
                }
            }

            charAnim.PlayPerPart(dir, t, 
                                        partAnimation_Hat, 
                                        Data_HatList,
                                        frame, null);

            charAnim.PlayPerPart(dir, t,
                                        partAnimation_Hair,
                                        Data_HairList,
                                        frame, null);

            // Tools is the only part given a per-direction custom layer, and only when the setting
            // defines customLayer; every other part gets null.
            charAnim.PlayPerPart(dir, t,
                                        partAnimation_Tools, 
                                        Data_ToolsList,
                                        frame, selectedSetting.customLayer == null ? null : selectedSetting.customLayer.GetLayerCustomByDirection(dir));

            charAnim.PlayPerPart(dir, t,
                                        partAnimation_Torso, 
                                        Data_TorsoList, 
                                        frame, null);

            charAnim.PlayPerPart(dir, t,
                                        partAnimation_Horse, 
                                        Data_HorseList, 
                                        frame, null);

            charAnim.PlayPerPart(dir, t,
                                        partAnimation_Particle, 
                                        Data_ParticleList, 
                                        frame, null);

            // Ends the loop. Reset rewinds the frame and the threshold, so the next call starts
            // again from frame 0.
            if (t >= selectedSetting.durationAnimation)
            {
                t = 0f;
                Reset();
            }
        }


        private void SetLayering(GlobalEnum.Direction dir)
        {
            for (int a = 0; a < listSpriteLayering.Count; a++)
            {
                if (listSpriteLayering[a].Dir == dir)
                {                
                    partAnimation_Hair.SetPartLayer(listSpriteLayering[a].PartLayer_Hair);
                    partAnimation_Hat.SetPartLayer(listSpriteLayering[a].PartLayer_Hat);
                    partAnimation_Tools.SetPartLayer(listSpriteLayering[a].PartLayer_Tools);
                    partAnimation_Torso.SetPartLayer(listSpriteLayering[a].PartLayer_Torso);
                    partAnimation_Horse.SetPartLayer(listSpriteLayering[a].PartLayer_Horse);
                    partAnimation_Particle.SetPartLayer(listSpriteLayering[a].PartLayer_Particle);
                }
            }
        }


        /// <summary>
        /// Restarts the timing for the current setting and resets each assigned part. Parts left
        /// unassigned in the inspector are skipped.
        /// </summary>
        private void Reset()
        {
            t = 0f;
            frame = 0;
            addPerTime = (1.0f / (selectedSetting.totalFrame));
            currentPerTime = addPerTime;

            if (partAnimation_Hair != null)
                partAnimation_Hair.Reset();
            if (partAnimation_Hat != null)
                partAnimation_Hat.Reset();
            if (partAnimation_Tools != null)
                partAnimation_Tools.Reset();
            if (partAnimation_Torso != null)
                partAnimation_Torso.Reset();
            if (partAnimation_Horse != null)
                partAnimation_Horse.Reset();
            if (partAnimation_Particle != null)
                partAnimation_Particle.Reset();
        }

    }
}
