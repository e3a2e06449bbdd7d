/*
 * Gives the wandering animal a take-off, fly and land cycle toward positions chosen by
 * BirdManager. START_GO_TO_NEW_POS switches STATE to FLY and the flight sub-state to TAKE_OFF. It
 * is called when the tracker or collider reports contact, or from outside with an area index.
 * While flying, each UPDATE calls MOVE_TO_AREA, which fades the shadow and raises the sprite over
 * durTakeOff. It then waits until the bird is within 80 units of the target, lowers the sprite
 * over durLanding, and calls END_GO_TO_NEW_POS to go back to IDLE. SETUP decrements totalAnimList,
 * which reserves the last animation for flight, since base random picks exclude that index.
 */
using UnityEngine;

public class Animal_Bird : AnimalSimple
{
    /// <summary>
    /// Take-off and landing lengths in seconds, counted by adding Time.deltaTime to t.
    /// </summary>
    readonly float durTakeOff = 1f;
    readonly float durLanding = 0.8f;
    /// <summary>
    /// Local y offset added to the sprite at full flight height.
    /// </summary>
    readonly float flyHeight = 30;

    #region SETUP
    /// <summary>
    /// Flight sub-state, read only while STATE is FLY; NONE makes MOVE_TO_AREA do nothing.
    /// </summary>
    ANIMAL_ENUM.FlyState FLY_STATE;
    /// <summary>
    /// Shared timer for take-off and landing, reset to 0 at each phase change so each phase starts
    /// from zero.
    /// </summary>
    float t;
    Vector2 newPosition;
    Vector3 sizeShadow;
    Vector3 heightSprite;
    #endregion

    #region Utility Variable
    Vector3 lerpSize;
    Vector3 lerpHeightSprite;
    float currentAngle;
    float degre;
    #endregion

    /// <summary>
    /// Area the bird belongs to; GET_RANDOM_POSITION rewrites it through ref when a random target
    /// is chosen.
    /// </summary>
    [SerializeField] private int indexArea;
    /// <summary>
    /// Set when the bird is sent to a specific area; while true, StillInChunk does not deactivate
    /// it outside the active chunk.
    /// </summary>
    [SerializeField] private bool isFeeding;

    public bool IsFeeding => isFeeding;

    #region 1. Common Method

    protected override void SETUP()
    {
        base.SETUP();

        FLY_STATE = ANIMAL_ENUM.FlyState.NONE;
        moveSpeed = 25f;

        t = 0;
        sizeShadow = new Vector2(0.3f, 0.3f);
        heightSprite = new Vector3(0, 0 + flyHeight, -250);

        shadow.SetSize(sizeShadow);
        shadow.SetPosition(new Vector3(0, -7.5f, 0));

        animalCollider.col.radius = 3f;
        animalCollider.col.offset = new Vector2(0, -3.5f);

        indexArea = BirdManager.Instance.GET_INDEX_IN_AREA(transform.position);
        // With 4 animations, random picks then use indices 0 to 2, and index 3 is played only by
        // CHANGE_ANIMATION(totalAnimList) during flight.
        totalAnimList--;

        // Only the bird enables its tracker; the other animals switch theirs off in SETUP.
        animalColliderTracker.gameObject.SetActive(true);

        BirdManager.Instance.AddBird(this);
    }

    public override void UPDATE()
    {
        if (controller.debug_disable_bird) return;

        // Tracker contact starts a flight in every non-FLY state, including BEGIN, so a flight in
        // progress is never restarted.
        if (STATE != ANIMAL_ENUM.ANIMAL_STATE.FLY)
        {
            if (animalColliderTracker.isCollide)
            {
                START_GO_TO_NEW_POS();
            }
        }

        if (STATE != ANIMAL_ENUM.ANIMAL_STATE.BEGIN)
        {
            switch (STATE)
            {
                // While walking, collider contact makes the bird fly away rather than turn back to
                // its spawn point as the base class would.
                case ANIMAL_ENUM.ANIMAL_STATE.MOVE:
                    if (animalCollider.isCollide)
                    {
                        START_GO_TO_NEW_POS();
                    }
                    break;
                case ANIMAL_ENUM.ANIMAL_STATE.FLY:
                    MOVE_TO_AREA();
                    break;
            }

            // MOVE runs in every state except BEGIN, so the bird drifts along dirMove even when
            // idle, until landing sets dirMove to zero.
            MOVE();
        }

        RUN_ANIMATION();
        StillInChunk();
    }
    private void MOVE_TO_AREA()
    {
        switch (FLY_STATE)
        {
            default: return;

            case ANIMAL_ENUM.FlyState.TAKE_OFF:

                t += Time.deltaTime;

                // Example with durTakeOff 1 at t = 0.5: the shadow is half of 0.3, which is 0.15,
                // and the sprite is halfway from shadow.POS to heightSprite.
                if (t < durTakeOff)
                {
                    lerpSize = Vector3.Lerp(sizeShadow, Vector3.zero, t / durTakeOff);
                    shadow.SetSize(lerpSize);

                    lerpHeightSprite = Vector3.Lerp(shadow.POS, heightSprite, t / durTakeOff);
                    this.mainRenderer.transform.localPosition = lerpHeightSprite;
                }
                else
                {
                    FLY_STATE = ANIMAL_ENUM.FlyState.FLY;
                    t = 0;
                }

                break;

            case ANIMAL_ENUM.FlyState.FLY:

                // Switches to landing once within 80 units of the target; the debug flag keeps the
                // bird flying without ever landing.
                if (!controller.debug_bird_distance_disable
                    && Vector2.Distance(newPosition, transform.position) < 80f)
                {
                    t = 0;
                    FLY_STATE = ANIMAL_ENUM.FlyState.LANDING;
                }

                break;

            case ANIMAL_ENUM.FlyState.LANDING:

                t += Time.deltaTime;
                if (t < durLanding)
                {
                    lerpSize = Vector3.Lerp(Vector3.zero, sizeShadow, t / durLanding);
                    shadow.SetSize(lerpSize);

                    // Lands at local (0, 0, -250), not back at shadow.POS where take-off began.
                    lerpHeightSprite = Vector3.Lerp(heightSprite, new Vector3(0, 0, -250), t / durLanding);
                    this.mainRenderer.transform.localPosition = lerpHeightSprite;
                }
                else
                {
                    FLY_STATE = ANIMAL_ENUM.FlyState.NONE;
                    t = 0;
                    END_GO_TO_NEW_POS();
                }

                break;
        }
    }
    protected override void END_ANIMATION()
    {
        // While flying, the base loop counting is skipped, so the flight animation repeats and its
        // state cannot overwrite FLY.
        if (STATE != ANIMAL_ENUM.ANIMAL_STATE.FLY)
        {
            base.END_ANIMATION();
        }
    }
    #endregion

    #region 2. Controll Method
    /// <summary>
    /// An index of -1 picks a random target; any other index is honoured only in BEGIN state and
    /// only if it differs from the current area.
    /// </summary>
    public void START_GO_TO_NEW_POS(int _indexArea = -1)
    {
        if (_indexArea != -1)
        {
            if (STATE != ANIMAL_ENUM.ANIMAL_STATE.BEGIN) return;
            if (_indexArea == indexArea) return;
        }

        Chemist_SFX.PLAY_SFX_ONE_SHOT(AudioEnum.SFXID.SFX_Character_Bird_StartFly, transform.position);

        moveSpeed = 100f;
        STATE = ANIMAL_ENUM.ANIMAL_STATE.FLY;
        FLY_STATE = ANIMAL_ENUM.FlyState.TAKE_OFF;

        if (_indexArea == -1)
        {
            // Leaving on a random flight clears isFeeding, so the bird can be deactivated outside
            // the active chunk again.
            newPosition = BirdManager.Instance.GET_RANDOM_POSITION(ref indexArea);
            if (isFeeding) isFeeding = false;
        }
        else
        {
            indexArea = _indexArea;
            newPosition = BirdManager.Instance.GET_RANDOM_POSITION_IN_AREA(_indexArea);
            if (isFeeding) isFeeding = false;
            // After a targeted flight the bird is always feeding, whatever the earlier value.
            isFeeding = true;

            // Re-enables the GameObject and registers it as active with the pooling controller.
            active = true;
        }

        // The angle goes to degrees and back to radians, giving a unit direction; a target at
        // (+10, +10) gives 45° and (0.707, 0.707).
        currentAngle = Mathf.Atan2(newPosition.y - transform.position.y, newPosition.x - transform.position.x) * 180 / Mathf.PI;
        degre = currentAngle * (Mathf.PI / 180);
        SET_MOVE(new Vector2(Mathf.Cos(degre), Mathf.Sin(degre)));

        // After the decrement in SETUP, totalAnimList is the index of the reserved last (flight)
        // animation.
        CHANGE_ANIMATION(totalAnimList);
    }
    private void END_GO_TO_NEW_POS()
    {
        moveSpeed = 25f;
        // Clearing the loop count lets the idle animation play its loops from the start.
        tCounterLoop = 0;
        STATE = ANIMAL_ENUM.ANIMAL_STATE.IDLE;
        FLY_STATE = ANIMAL_ENUM.FlyState.NONE;

        SET_MOVE(Vector2.zero);
        CHANGE_ANIMATION(0);
    }
    private void StillInChunk()
    {
        // Outside the active chunk the bird is deactivated unless it is feeding.
        if (!RegionDataManager.CHECK_IS_ON_ACTIVE_CHUNK(transform.position))
        {
            if (!isFeeding) active = false;
        }
    }
    #endregion
}
