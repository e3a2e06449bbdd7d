/*
 * Runs a dog character's frame animation. PlayAnimation loads frame count, duration and sound cues
 * from animationList for a new animation type. UPDATE advances the base timer each frame and
 * passes the current frame to the part animation. It plays a one-shot 3D sound when the frame
 * matches a cue, and when the time reaches the duration it raises OnCompleteAnimation and
 * restarts. INIT sets Idle with 6 frames over 1 second, facing Bottom.
 */
using System;
using UnityEngine;
using CharacterChemist;

public class CharacterAnimationDoggy : CharacterChemist.Animation.CharacterAnimationBase
{
    /// <summary>
    /// Static, so it is shared by every dog instance: any dog finishing a cycle raises it, and the
    /// handlers receive no sender.
    /// </summary>
    public static event Action OnCompleteAnimation;

    [SerializeField]
    private CharacterChemist.Animation.CharacterPartAnimation partAnimation;
    [SerializeField]
    private SpriteDataAnimatorListDoggy doggyData;
    public DogieAnimationList animationList;

    private GlobalEnum.Direction currentDirection;
    private float currentDuration;
    private int currentTotalFrame;
    private int lastSFXIndex = -1;

    public GlobalEnum.Direction CurrentDirection { get { return currentDirection; } }
    public float CurrentDuration { get { return currentDuration; } }

    private DogieAnimationData data;
    public override void INIT(MainCharacter _mainChar)
    {
        base.INIT(_mainChar);

        selectedAnimation = GlobalEnum.TypeAnimation.Dogie_Idle;
        currentAnimation = selectedAnimation;
        currentDuration = 1f;
        currentTotalFrame = 6;
        data = new DogieAnimationData();
        SetDirection(GlobalEnum.Direction.Bottom);
    }

    public void SetDirection(GlobalEnum.Direction newDirection)
    {
        if (currentDirection != newDirection)
        {
            currentDirection = newDirection;
        }
    }

    /// <summary>
    /// Returns false without restarting when the animation is already current. Otherwise it
    /// restarts from the first frame.
    /// </summary>
    public bool PlayAnimation(GlobalEnum.TypeAnimation selectAnimation)
    {
        if (currentAnimation == selectAnimation)
        {
            return false;
        }

        data = animationList.GetData(selectAnimation);
        currentAnimation = data.dogieAnimationType;
        currentTotalFrame = data.totalFrame;
        currentDuration = data.animationDuration;

        Reset();
        return true;
    }

    public override void UPDATE()
    {
        Play(currentDirection, Time.deltaTime);
    }

    protected void Play(GlobalEnum.Direction dir, float delta)
    {
        base.Play(dir, delta, currentDuration, currentTotalFrame);
        PlayPerPartDoggy(dir, delta);

        // lastSFXIndex stops a cue from replaying while the frame stays on its index. Only the
        // first matching cue per frame is considered, because of the break.
        int lenghtSFX = animationList.GetData(currentAnimation).ListSFXperFrame.Count;
        for (int i = 0; i < lenghtSFX; ++i)
        {
            if (frame == animationList.GetData(currentAnimation).ListSFXperFrame[i].index)
            {
                if (lastSFXIndex != i)
                {
                    Chemist_SFX.PLAY_SFX_ONE_SHOT_3D(animationList.GetData(currentAnimation).ListSFXperFrame[i].sfxID, gameObject);
                    lastSFXIndex = i;
                }
                break;
            }
        }

        // Every completed cycle fires the event and loops, so looping animations also report
        // completion on each pass.
        if (t >= currentDuration)
        {
            FinishedAnimation();
            Reset();
        }
    }

    public void PlayPerPartDoggy(GlobalEnum.Direction dir, float t)
    {
        if (partAnimation != null)
        {
            SpriteDataAnimator spriteData = doggyData.GetData(currentAnimation);

            partAnimation.PlayAnimation(dir, spriteData, frame, null);
        }
    }

    protected override void FinishedAnimation()
    {
        if (OnCompleteAnimation != null)
        {
            OnCompleteAnimation();
        }
    }

    /// <summary>
    /// The argument is ignored; the base reset always receives the current animation's frame count.
    /// Clearing lastSFXIndex lets the cues play again on the next cycle.
    /// </summary>
    public override void Reset(int totalFrame = 0)
    {
        base.Reset(currentTotalFrame);
        lastSFXIndex = -1;

        if (partAnimation != null)
        {
            partAnimation.Reset();
        }
    }
}
