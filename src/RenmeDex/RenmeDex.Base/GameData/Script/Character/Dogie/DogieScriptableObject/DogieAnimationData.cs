/*
 * Serializable timing data for one dog animation type, with optional sound cues tied to frame
 * indexes.
 */
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class DogieAnimationData
{
    [System.Serializable]
    public class SfxPerFrame
    {
        public int index;
        public AudioEnum.SFXID sfxID;

        /// <summary>
        /// A new cue plays NONE at frame 0.
        /// </summary>
        public SfxPerFrame()
        {
            index = 0;
            sfxID = AudioEnum.SFXID.NONE;
        }
    }

    public GlobalEnum.TypeAnimation dogieAnimationType;
    public float animationDuration;
    public int totalFrame;
    public List<SfxPerFrame> ListSFXperFrame;

    /// <summary>
    /// Defaults describe an idle animation of 3 frames over 1 second, with ListSFXperFrame left
    /// unset.
    /// </summary>
    public DogieAnimationData()
    {
        dogieAnimationType = GlobalEnum.TypeAnimation.Dogie_Idle;
        animationDuration = 1f;
        totalFrame = 3;
    }
}
