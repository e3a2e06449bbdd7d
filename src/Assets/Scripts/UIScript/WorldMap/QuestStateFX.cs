/*
 * Blinks a sliced frame sprite by stepping its alpha through 0.5, 0.3 and 0.8 in a loop, holding
 * each value for 0.2 s. It starts in STATE_1, so the first change lands 0.2 s after the first
 * update, and a full cycle takes 0.6 s. Because Time.deltaTime is used, the blink stops while the
 * time scale is zero.
 */
using UnityEngine;

public class QuestStateFX : MonoBehaviour
{
    [SerializeField]
    private tk2dSlicedSprite frameSprite;

    private FrameFXState animationState;

    private float timeElapsed;
    private float stateLength = 0.2f;

    private enum FrameFXState
    {
        STATE_1,
        STATE_2,
        STATE_3
    }

    private void Update()
    {
        timeElapsed += Time.deltaTime;

        switch (animationState)
        {
            case FrameFXState.STATE_1:
                // Only alpha is changed; the sprite's colour channels are kept.
                if (timeElapsed >= stateLength)
                {
                    Color _tempColor = frameSprite.color;
                    _tempColor.a = 0.5f;
                    frameSprite.color = _tempColor;
                    timeElapsed = 0f;
                    animationState = FrameFXState.STATE_2;
                }
                break;
            case FrameFXState.STATE_2:
                if (timeElapsed >= stateLength)
                {
                    Color _tempColor = frameSprite.color;
                    _tempColor.a = 0.3f;
                    frameSprite.color = _tempColor;
                    timeElapsed = 0f;
                    animationState = FrameFXState.STATE_3;
                }
                break;
            case FrameFXState.STATE_3:
                if (timeElapsed >= stateLength)
                {
                    Color _tempColor = frameSprite.color;
                    _tempColor.a = 0.8f;
                    frameSprite.color = _tempColor;
                    timeElapsed = 0f;
                    animationState = FrameFXState.STATE_1;
                }
                break;
        }
    }
}
