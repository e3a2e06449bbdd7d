/*
 * Plays a location-name banner. Call sets the text, puts every piece back at its start pose, and
 * starts a timed sequence that AreaInfoUIUpdate advances on each call. The banner slides from
 * START_POSITION to DESTINATION_POSITION as the scroll sprites fade in. The scrolls and masks then
 * spread apart, the banner holds for two seconds and closes back, and the scrolls fade out before
 * Remove hides the object. Start must run before Call, because Reset restores the default
 * positions that Start captures.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class AreaInfoUI : MonoBehaviour
{
    /// <summary>
    /// States listed in playback order; Call jumps straight to ANIM_1, while DELAY_BEFORE_START
    /// waits 0.5 seconds and then moves to ANIM_1.
    /// </summary>
    enum AreaInfoUIState { NONE, DELAY_BEFORE_START, ANIM_1, ANIM_2, DELAY, ANIM_3, ANIM_4 };

    [SerializeField] Vector3 START_POSITION;
    [SerializeField] Vector3 DESTINATION_POSITION;

    [SerializeField] tk2dUIMask maskingSprite_R;
    [SerializeField] tk2dUIMask maskingSprite_L;
    [SerializeField] TextMeshProUGUI locationNameTxt;

    [SerializeField] tk2dSprite rightScrollSprite;
    [SerializeField] tk2dSprite leftScrollSprite;

    [SerializeField] tk2dSpriteAnimator rightScrollAnim;
    [SerializeField] tk2dSpriteAnimator leftScrollAnim;

    AreaInfoUIState animationState;

    /// <summary>
    /// timeElapsed counts seconds in the current state and is reset at every transition;
    /// stateLength is set to 0.7 by Call and no state changes it, so each of the four animations
    /// lasts 0.7 seconds.
    /// </summary>
    float timeElapsed;
    float stateLength;

    bool isActive;

    Vector3 rightScrollPos;
    Vector3 leftScrollPos;

    Vector3 rightMaskPos;
    Vector3 leftMaskPos;

    /// <summary>
    /// Banner position captured in Start; ANIM_1 rewrites only its y, so the captured x and z are
    /// kept.
    /// </summary>
    Vector3 modifyPosition;

    Vector3 rightScrollDefaultPos;
    Vector3 leftScrollDefaultPos;

    Vector3 rightMaskDefaultPos;
    Vector3 leftMaskDefaultPos;

    void Start()
    {
        animationState = AreaInfoUIState.NONE;

        timeElapsed = 0.0f;
        stateLength = 0.0f;

        isActive = false;

        modifyPosition = transform.localPosition;

        rightScrollPos = rightScrollSprite.transform.localPosition;
        leftScrollPos = leftScrollSprite.transform.localPosition;
        leftMaskPos = maskingSprite_L.transform.localPosition;
        rightMaskPos = maskingSprite_R.transform.localPosition;

        rightScrollDefaultPos = rightScrollSprite.transform.localPosition;
        leftScrollDefaultPos = leftScrollSprite.transform.localPosition;
        leftMaskDefaultPos = maskingSprite_L.transform.localPosition;
        rightMaskDefaultPos = maskingSprite_R.transform.localPosition;
    }

    public void Call(string _locationName)
    {
        // The object is activated before the guard, so a repeated call while the banner runs keeps
        // the current text and timing instead of restarting.
        gameObject.SetActive(true);
        if (isActive)
            return;

        locationNameTxt.text = _locationName;
        timeElapsed = 0.0f;
        stateLength = 0.7f;

        Reset();
        animationState = AreaInfoUIState.ANIM_1;
        isActive = true;
    }

    public void Call(GlobalEnum.FieldID _areaID)
    {
        gameObject.SetActive(true);
        if (isActive)
            return;

        locationNameTxt.text = FungsiJagat.GetLocalizeText("Location/" + _areaID.ToString());
        timeElapsed = 0.0f;
        stateLength = 0.7f;

        Reset();
        animationState = AreaInfoUIState.ANIM_1;
        isActive = true;
    }

    public void AreaInfoUIUpdate()
    {
        if (!isActive)
            return;

        // Unscaled time keeps the banner moving when Time.timeScale is lowered or zero.
        timeElapsed += Time.unscaledDeltaTime;

        // Clamping stops a tween from passing its end value on the frame that overshoots
        // stateLength.
        float currentTime = Mathf.Min(timeElapsed, stateLength);

        switch (animationState)
        {
            case AreaInfoUIState.DELAY_BEFORE_START:
                if (timeElapsed >= 0.5f)
                {
                    timeElapsed = 0.0f;
                    animationState = AreaInfoUIState.ANIM_1;
                }

                break;
            case AreaInfoUIState.ANIM_1:
                // The tween takes a start value and a change, so y runs from START_POSITION.y to
                // START_POSITION.y plus (DESTINATION_POSITION.y minus START_POSITION.y), which is
                // DESTINATION_POSITION.y; the second tween takes scroll alpha from 0 to 1.
                float Yvalue = (float)Tweening.Linear(currentTime, START_POSITION.y, DESTINATION_POSITION.y - START_POSITION.y, stateLength);
                float Zvalue = (float)Tweening.Linear(currentTime, 0.0f, 1.0f, stateLength);

                // On completion alpha is forced to exactly 1, the timer restarts for ANIM_2 and
                // both animators start their first clips; this frame still writes the final
                // position and alpha below.
                if (timeElapsed >= stateLength)
                {
                    Zvalue = 1.0f;
                    timeElapsed = 0.0f;

                    animationState = AreaInfoUIState.ANIM_2;
                    rightScrollAnim.Play("RIGHT_SCROLL_ANIM_1");
                    leftScrollAnim.Play("LEFT_SCROLL_ANIM_1");
                }

                modifyPosition.y = Yvalue;
                transform.localPosition = modifyPosition;

                leftScrollSprite.color = new Color(1.0f, 1.0f, 1.0f, Zvalue);
                rightScrollSprite.color = new Color(1.0f, 1.0f, 1.0f, Zvalue);

                break;
            case AreaInfoUIState.ANIM_2:
                // Left scroll x runs from 3 to 3 + (-78) = -75 and right scroll x from -3 to -3 +
                // 78 = 75, pulling the ends apart; the masks take the same x values.
                float xValue = (float)Tweening.Linear(currentTime, 3.0f, -75.0f - 3.0f, stateLength);
                float yValue = (float)Tweening.Linear(currentTime, -3.0f, 75.0f + 3.0f, stateLength);

                if (timeElapsed >= stateLength)
                {
                    xValue = -75.0f;
                    yValue = 75.0f;
                    timeElapsed = 0.0f;

                    animationState = AreaInfoUIState.DELAY;
                    rightScrollAnim.Play("RIGHT_SCROLL_ANIM_2");
                    leftScrollAnim.Play("LEFT_SCROLL_ANIM_2");
                }

                leftScrollPos.x = xValue;
                leftMaskPos.x = xValue;

                rightScrollPos.x = yValue;
                rightMaskPos.x = yValue;

                leftScrollSprite.transform.localPosition = leftScrollPos;
                rightScrollSprite.transform.localPosition = rightScrollPos;

                maskingSprite_R.transform.localPosition = leftMaskPos;
                maskingSprite_L.transform.localPosition = rightMaskPos;

                break;
            case AreaInfoUIState.DELAY:
                // Holds the open banner for two seconds; currentTime is not read here, so the 0.7
                // second stateLength does not cap this wait.
                if (timeElapsed >= 2.0f)
                {
                    timeElapsed = 0.0f;
                    animationState = AreaInfoUIState.ANIM_3;
                }

                break;
            case AreaInfoUIState.ANIM_3:
                // Reverses ANIM_2: scrolls return to 3 and -3 while the masks go back to 0,
                // closing the banner.
                float a = (float)Tweening.Linear(currentTime, -75.0f, 3.0f - -75.0f, stateLength);
                float b = (float)Tweening.Linear(currentTime, 75.0f, -3.0f - 75.0f, stateLength);
                float a2 = (float)Tweening.Linear(currentTime, -75.0f, 0.0f - -75.0f, stateLength);
                float b2 = (float)Tweening.Linear(currentTime, 75.0f, 0.0f - 75.0f, stateLength);

                if (timeElapsed >= stateLength)
                {
                    a = 3.0f;
                    b = -3.0f;
                    a2 = 0.0f;
                    b2 = 0.0f;
                    timeElapsed = 0.0f;

                    animationState = AreaInfoUIState.ANIM_4;
                }

                leftScrollPos.x = a;
                leftMaskPos.x = a2;

                rightScrollPos.x = b;
                rightMaskPos.x = b2;

                leftScrollSprite.transform.localPosition = leftScrollPos;
                rightScrollSprite.transform.localPosition = rightScrollPos;

                maskingSprite_R.transform.localPosition = leftMaskPos;
                maskingSprite_L.transform.localPosition = rightMaskPos;

                break;
            case AreaInfoUIState.ANIM_4:
                float opacityValue_2 = (float)Tweening.Linear(currentTime, 1.0f, 0.0f - 1.0f, stateLength);

                leftScrollSprite.color = new Color(1.0f, 1.0f, 1.0f, opacityValue_2);
                rightScrollSprite.color = new Color(1.0f, 1.0f, 1.0f, opacityValue_2);

                if (timeElapsed >= stateLength)
                    Remove();

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Clears the flag and the state so the next Call can start fresh, then hides the object.
    /// </summary>
    void Remove()
    {
        isActive = false;
        timeElapsed = 0;

        animationState = AreaInfoUIState.NONE;

        gameObject.SetActive(false);
    }

    void Reset()
    {
        // Alpha is zeroed on a copy of the right scroll's colour, so both scrolls keep their RGB
        // but start invisible for the ANIM_1 fade-in.
        Color resetColor = new Color();

        resetColor = rightScrollSprite.color;
        resetColor.a = 0.0f;

        transform.localPosition = START_POSITION;

        rightScrollSprite.color = resetColor;
        leftScrollSprite.color = resetColor;

        rightScrollPos = rightScrollDefaultPos;
        leftScrollPos = leftScrollDefaultPos;

        leftMaskPos = leftMaskDefaultPos;
        rightMaskPos = rightMaskDefaultPos;

        rightScrollSprite.transform.localPosition = rightScrollDefaultPos;
        leftScrollSprite.transform.localPosition = leftScrollDefaultPos;

        maskingSprite_L.transform.localPosition = leftMaskDefaultPos;
        maskingSprite_R.transform.localPosition = rightMaskDefaultPos;
    }
}
