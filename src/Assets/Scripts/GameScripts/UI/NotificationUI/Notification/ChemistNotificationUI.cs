/*
 * Base class for one on-screen notification, animated by a frame-driven state machine that
 * advances only when its owner calls NotificationUIUpdate, using unscaled delta time so
 * Time.timeScale does not affect it. Call places it at (0, 200), SHOW slides it sideways, BLINK_IN
 * and BLINK_OUT pulse the blinking sprite's alpha, and it then fires OnNotificationShow and idles
 * in NONE until its owner picks the next step. Remove starts DELAY, a timed hold, then HIDE fades
 * it through the subclass hook FadeOutNotificationUI, deactivates the GameObject and fires
 * OnNotificationRemove. SetToQueue parks an instance until a later Call, and MoveForNextQueue
 * shifts a shown one down to make room.
 */
using System;
using UnityEngine;

public class ChemistNotificationUI : MonoBehaviour
{
    #region PROPERTIES
    private const int NOTIFICATION_DEFAULT_POSITION_X = 160;
    private const int NOTIFICATION_DEFAULT_POSITION_Y = 200;
    private const int GAP_BETWEEN_NOTIFICATION = 20;

    protected enum NotificationUIState { NONE, SHOW, BLINK_IN, BLINK_OUT,MOVE_FOR_NEXT_QUEUE, DELAY, HIDE,}
    protected NotificationUIState animationState;
    /// <summary>
    /// Scratch position reused every frame: SHOW writes only x and the queue move writes only y, so
    /// the other components must already hold what Call put there.
    /// </summary>
    protected Vector3 modifyPosition = StaticParameter.VECTOR_ZERO;
    /// <summary>
    /// Only alpha is tweened, so the blinking sprite also takes this colour's RGB from
    /// DEFAULT_COLOR.
    /// </summary>
    protected Color modifyColor = StaticParameter.DEFAULT_COLOR;


    /// <summary>
    /// Clock and duration of the current state; every state change resets both.
    /// </summary>
    protected float timeElapsed = 0f;
    protected float stateLength = 0.2f;
    protected float timeElapsed2 = 0f;
    protected float stateLength2 = 0.2f;

    /// <summary>
    /// Hold time counted down in DELAY; Call sets it back to 1 second.
    /// </summary>
    protected float notifShowDelay = 1.0f;
    protected int positionID = 0;
    /// <summary>
    /// Doubles as the pool's in-use flag: the subclasses' Set raises it and the end of HIDE clears
    /// it.
    /// </summary>
    [HideInInspector] public bool isActive = false;

    [SerializeField] private tk2dBaseSprite blinkingSprite;

    public EventHandler OnNotificationRemove;
    public EventHandler OnQueueMoveComplete;
    public EventHandler OnNotificationShow;
    #endregion

    #region UPDATE
    protected float currentY;
    protected float destY;

    public void NotificationUIUpdate()
    {
        if (!isActive) return;
        timeElapsed += Time.unscaledDeltaTime;
        // Clamping keeps the tween from overshooting on a long frame, while the state switch still
        // tests the unclamped timeElapsed.
        float timeNow = Mathf.Min(timeElapsed, stateLength);
        
        switch (animationState)
        {
            case NotificationUIState.SHOW:
                // x moves from 0 toward 160 while y and z stay as Call left them.
                modifyPosition.x = (float)Tweening.Linear(timeNow, 0, NOTIFICATION_DEFAULT_POSITION_X, stateLength);
                transform.localPosition = modifyPosition;
                if (timeElapsed >= stateLength)
                {
                    animationState = NotificationUIState.BLINK_IN;
                    timeElapsed = 0f;
                    // Each transition sets the next state's length; here BLINK_IN lasts 0.1 s.
                    stateLength = 0.1f;
                }
                break;
            case NotificationUIState.BLINK_IN:
                modifyColor.a = (float)Tweening.Linear(timeNow, 0, 1, stateLength);
                blinkingSprite.color = modifyColor;
                if (timeElapsed >= stateLength)
                {
                    animationState = NotificationUIState.BLINK_OUT;
                    timeElapsed = 0f;
                    stateLength = 0.1f;
                }
                break;
            case NotificationUIState.BLINK_OUT:
                modifyColor.a = (float)Tweening.Linear(timeNow, 1, -1, stateLength);
                blinkingSprite.color = modifyColor;
                if (timeElapsed >= stateLength)
                {
                    // NONE has no case in the switch, so the notification waits here at x 160
                    // until the OnNotificationShow listener calls Remove or MoveForNextQueue; the
                    // event is raised after the reset so the listener's new state is not
                    // overwritten.
                    animationState = NotificationUIState.NONE;
                    timeElapsed = 0f;
                    stateLength = 0.1f;

                    if (OnNotificationShow != null) OnNotificationShow.Invoke(this, EventArgs.Empty);
                }
                break;
            case NotificationUIState.MOVE_FOR_NEXT_QUEUE:
                // destY holds the offset -20, passed in the same argument slot as the -1 that
                // BLINK_OUT uses.
                modifyPosition.y = (float)Tweening.Linear(timeNow, currentY, destY, stateLength);
                transform.localPosition = modifyPosition;
                if (timeElapsed >= stateLength)
                {
                    animationState = NotificationUIState.DELAY;
                    timeElapsed = 0f;
                    stateLength = 0.1f;
                    _isQueueing = false;
                    if (OnQueueMoveComplete != null) OnQueueMoveComplete.Invoke(this, EventArgs.Empty);
                }
                break;
            case NotificationUIState.DELAY:
                // DELAY runs on notifShowDelay rather than timeElapsed, so the hold lasts whatever
                // is left of that countdown.
                notifShowDelay -= Time.unscaledDeltaTime;
                if (notifShowDelay <= 0)
                {
                    animationState = NotificationUIState.HIDE;
                    stateLength = 0.2f;
                    timeElapsed = 0f;
                }
                break;
            case NotificationUIState.HIDE:
                // Alpha counts down from 1 over 0.2 s and is applied by the subclass.
                float tempAlpha = (float)Tweening.Linear(timeNow, 1, -1, stateLength);
                FadeOutNotificationUI(tempAlpha);
                if (timeElapsed >= stateLength)
                {
                    animationState = NotificationUIState.NONE;
                    timeElapsed = 0f;
                    isActive = false;
                    // Deactivating and clearing isActive first makes the instance reusable before
                    // the listener drops it from its list.
                    gameObject.SetActive(false);

                    OnNotificationRemove.Invoke(this, EventArgs.Empty);
                }
                break;
        }
    }
    #endregion

    public virtual void Set()
    {
    }

    public virtual void Call()
    {
        // The start point is x 0, y 200, keeping the z that Set wrote as the layer, so Set must
        // run before Call.
        Vector3 temp = StaticParameter.VECTOR_ZERO;
        temp.x = 0;
        temp.y = NOTIFICATION_DEFAULT_POSITION_Y;
        temp.z = transform.localPosition.z;

        modifyPosition = temp;

        notifShowDelay = 1f;
        timeElapsed = 0f;
        stateLength = 0.15f;
        isActive = true;
        _isQueueing = false;
        gameObject.SetActive(true);
        gameObject.transform.localPosition = temp;
        // Restores full alpha left at its faded value by an earlier HIDE.
        FadeOutNotificationUI(1f);
        animationState = NotificationUIState.SHOW;
        Chemist_SFX.PLAY_SFX_UI(AudioEnum.SFXID.SFX_UI_NotificationSlide);
    }

    public void Remove()
    {
        // notifShowDelay is not reset here, so the hold lasts what remains of the value Call set.
        animationState = NotificationUIState.DELAY;
        timeElapsed = 0f;
        _isQueueing = false;
    }

    /// <summary>
    /// Restarts the slide with a 0.2 s length from x 0, keeping the current y.
    /// </summary>
    public virtual void Resume()
    {
        animationState = NotificationUIState.SHOW;
        timeElapsed = 0f;
        stateLength = 0.2f;
    }

    /// <summary>
    /// Base hook does nothing; subclasses apply the alpha to their own sprites and texts.
    /// </summary>
    protected virtual void FadeOutNotificationUI(float _a)
    {
    }

    #region QUEUE
    public void MoveForNextQueue()
    {
        // Parked or fading notifications are not moved.
        if (isQueueing || animationState == NotificationUIState.HIDE) return;
        // Moves only while y is above 100: starting at 200 and dropping 20 per move, it stops
        // after five moves, at 100.
        if (transform.localPosition.y <= (NOTIFICATION_DEFAULT_POSITION_Y-100)) return;

        animationState = NotificationUIState.MOVE_FOR_NEXT_QUEUE;
        currentY = transform.localPosition.y;
        destY = -GAP_BETWEEN_NOTIFICATION;
        timeElapsed = 0;
        stateLength = 0.2f;
    }

    public void SetToQueue()
    {
        // Parked: NONE does nothing per frame, isActive keeps it out of the pool, and only Call
        // activates the GameObject and starts its slide.
        animationState = NotificationUIState.NONE;
        _isQueueing = true;
        isActive = true;
    }

    private void GoToNextPosition()
    {
        if (animationState != NotificationUIState.DELAY) return;

        modifyPosition = transform.localPosition;

        if (modifyPosition.y < destY)
        {
            modifyPosition.y -= 20f * Time.unscaledDeltaTime;
        }
        else
        {
            modifyPosition.y = destY;
            animationState = NotificationUIState.DELAY;
            notifShowDelay = 1f;
        }

        transform.localPosition = modifyPosition;
    }

    #endregion

    public int GetPositionID { get { return positionID; } }


    protected bool _isQueueing = false;
    protected bool gotToNextPosition;
    public bool isQueueing { get { return _isQueueing; } }
    /// <summary>
    /// True once the notification is past its blink and holding or fading.
    /// </summary>
    public bool CheckNotificationActiveState
    {
        get
        {
            return animationState == NotificationUIState.DELAY || animationState == NotificationUIState.HIDE;
        }
    }
}
