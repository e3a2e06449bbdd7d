/*
 * Draws the player's health bar along the vertical or horizontal axis, using frame, fill and
 * damage sliced sprites plus a mask whose position marks remaining health. SetHP sizes every part
 * for a maximum; Init reads the player's max health and then captures the mask position that
 * Update tweens. OnValueChange grows the damage strip; after a 0.2 second delay, Update slides the
 * mask to the new health edge over 0.2 seconds and then collapses the strip.
 */
using UnityEngine;

public class HpBarHUD2 : MonoBehaviour
{
    /// <summary>
    /// Bar units per health point: 100 HP makes a 75 unit bar.
    /// </summary>
    private const float HEALTH_HEIGHT_MULTIPLIER = .75f;
    private const float HEALTH_FRAME_HEAD = 0f;

    enum BarState { NONE, DELAY, UPDATE };
    BarState animationState;

    [SerializeField]
    private bool isVertical = true;

    [SerializeField] tk2dUIMask maskObject;
    
    [SerializeField]tk2dSlicedSprite frame;
    [SerializeField]tk2dSlicedSprite fill;
    [SerializeField]tk2dSlicedSprite damage;

    [SerializeField]int maxHP;
    [SerializeField]
    int currentHP;

    Vector3 maskPos;
    Vector3 damagePos;

    /// <summary>
    /// Start and end of the mask tween on the active axis, which is y or x despite the names.
    /// </summary>
    float destY;
    float startY;

    float timeElapsed;
    float stateLength;

    PlayerCharacter player;
    CharacterStatus playerStatus;

    void Awake()
    {
        SetHP(100);
    }

    public void Init()
    {
        player = (PlayerCharacter)World.GET_PLAYER;
        playerStatus = player.characterStatus;
        SetHP(playerStatus.maxHealth);
        animationState = BarState.NONE; 

        // Captured after SetHP has placed the mask, so the first tween starts from the full-health
        // edge; OnValueChange reads this value.
        maskPos = maskObject.transform.localPosition;
    }

    void Update()
    {
        timeElapsed += Time.deltaTime;

        float currentTime = Mathf.Min(timeElapsed, stateLength);

        switch (animationState)
        {
            case BarState.UPDATE:
                float newValue = (float)Tweening.Linear(currentTime, startY, destY - startY, stateLength);

                if (isVertical)
                {
                    maskPos.y = newValue;
                }    
                else
                {
                    maskPos.x = newValue;
                }    

                // Once the slide ends, the damage strip's length on the active axis drops to zero
                // until the next hit.
                if (timeElapsed >= stateLength)
                {
                    animationState = BarState.NONE;
                    timeElapsed = 0.0f;

                    Vector2 modifyDamage = damage.dimensions;
                    if (isVertical)
                        modifyDamage.y = 0.0f;
                    else
                        modifyDamage.x = 0.0f;

                    damage.dimensions = modifyDamage;
                }

                maskObject.transform.localPosition = maskPos;

                break;
            case BarState.DELAY:
                if (timeElapsed >= stateLength)
                {
                    animationState = BarState.UPDATE;
                    timeElapsed = 0.0f;
                }
                    
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Sets a new maximum and refills: frame, fill, damage and mask size all get hp times 0.75 on
    /// the active axis, and the mask moves to that same coordinate.
    /// </summary>
    public void SetHP(int _hp)
    {
        float hp = _hp * HEALTH_HEIGHT_MULTIPLIER;

        Vector2 modifyDimension = frame.dimensions;
        if (isVertical)
            modifyDimension.y = hp + HEALTH_FRAME_HEAD;
        else
            modifyDimension.x = hp + HEALTH_FRAME_HEAD;

        frame.dimensions = modifyDimension;
        fill.dimensions = modifyDimension;
        damage.dimensions = modifyDimension;

        maskObject.size = modifyDimension;
        Vector3 modifyPosition = maskObject.transform.localPosition;
        if (isVertical)
            modifyPosition.y = hp;
        else
            modifyPosition.x = hp;
        maskObject.transform.localPosition = modifyPosition;

        this.maxHP = _hp;
        this.currentHP = _hp;
    }

    //For hp changes
    public void OnValueChange(int _value)
    {
        Vector2 modifyDamage = damage.dimensions;
        if (isVertical)
            modifyDamage.y += Mathf.Abs(_value) * HEALTH_HEIGHT_MULTIPLIER;
        else
            modifyDamage.x += Mathf.Abs(_value) * HEALTH_HEIGHT_MULTIPLIER;

        damage.dimensions = modifyDamage;

        // The sign of _value is ignored, so every call lowers currentHP.
        currentHP -= Mathf.Abs(_value);

        damagePos = damage.transform.localPosition;
        // The vertical expression reduces to currentHP times 0.75, the same as the horizontal one:
        // with max 100, a 20 point hit puts the strip at 60, and the mask later tweens from 75 to
        // 60.
        if (isVertical)
            damagePos.y = (maxHP * HEALTH_HEIGHT_MULTIPLIER) - ((maxHP * HEALTH_HEIGHT_MULTIPLIER) - (currentHP * HEALTH_HEIGHT_MULTIPLIER));
        else
            damagePos.x = (currentHP * HEALTH_HEIGHT_MULTIPLIER);

        damage.transform.localPosition = damagePos;

        // Starting from maskPos rather than the old health edge means a hit during a running slide
        // continues from where the mask currently is.
        if (isVertical)
        {
            this.startY = maskPos.y;
            this.destY = damagePos.y;
        }
        else
        {
            this.startY = maskPos.x;
            this.destY = damagePos.x;
        }
        

        this.timeElapsed = 0.0f;
        this.stateLength = 0.2f;

        this.animationState = BarState.DELAY;
    }
}
