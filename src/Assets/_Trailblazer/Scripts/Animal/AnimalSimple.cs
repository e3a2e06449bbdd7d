/*
 * Base class for pooled ambient animals. INIT stores the controller and animation list, takes its
 * components from fixed child slots (0 shadow, 1 renderer, 2 collider, 3 tracker), then calls
 * SETUP, which subclasses extend with their own sizes and speeds. Each UPDATE moves the animal
 * while STATE is MOVE and advances the sprite animation by elapsed time. When an animation has
 * looped counterLoop times, END_ANIMATION picks a chained or random next animation, and that
 * animation's state becomes STATE, so the data decides when the animal walks or idles. Collider
 * contact steers the animal toward its spawn point for durReverse seconds before a new random
 * direction.
 */
using System.Collections.Generic;
using ChemistBattleAI;
using UnityEngine;

public class AnimalSimple : MonoBehaviour
{
    /// <summary>
    /// Taken from each newly selected animation in END_ANIMATION.
    /// </summary>
    protected ANIMAL_ENUM.ANIMAL_STATE STATE;
    protected AnimalPoolingController controller;

    /// <summary>
    /// Depth divisor: z becomes y / 10, so y = 120 gives z = 12.
    /// </summary>
    protected readonly float ZDiv = 10f;
    Vector3 defaultPos;

    #region Variable Yang Di Expose Ke Unity
    [SerializeField] protected ChemistGroundShadow shadow;
    [SerializeField] protected SpriteRenderer mainRenderer;

    [SerializeField] protected AnimalCollider animalCollider;
    [SerializeField] protected AnimalColliderTracker animalColliderTracker;
    #endregion

    #region Direction Variable
    protected GlobalEnum.Direction currentDirection;
    protected GlobalEnum.Direction tempDir;
    #endregion

    #region Animation and Movement Variable
    /// <summary>
    /// counterLoop is how many plays the current animation needs; tCounterLoop counts the plays
    /// done.
    /// </summary>
    protected int counterLoop;
    protected int tCounterLoop;
    protected int rand;

    protected float nAngle;
    protected float radian;

    protected float durReverse;
    protected float moveSpeed;
    /// <summary>
    /// Seconds since the last reversal began; it starts at 1000 in INIT, so no reversal is in
    /// progress at spawn.
    /// </summary>
    protected float tMove;
    protected Vector2 dirMove;

    protected List<AnimalAnimationSimple> animationList;
    protected AnimalAnimationSimple selectedAnimation;
    protected int selectedIndexAnimation;
    protected int selectedIndexFrame;

    /// <summary>
    /// Exclusive upper bound for random animation picks.
    /// </summary>
    protected int totalAnimList;

    /// <summary>
    /// Seconds per frame: a 1-second animation with 4 frames gives 0.25.
    /// </summary>
    protected float div;
    protected float tAnim;

    protected Vector3 offsetRenderer;

    protected string spriteName;
    #endregion

    #region Main Method
    public virtual void INIT(AnimalPoolingController _controller, List<AnimalAnimationSimple> _animationList, Vector3 _defaultPos)
    {
        controller = _controller;

        tAnim = 0;
        tMove = 1000;
        selectedIndexFrame = 0;

        animationList = _animationList;
        defaultPos = _defaultPos;

        totalAnimList = animationList.Count;
        STATE = ANIMAL_ENUM.ANIMAL_STATE.IDLE;
        // The list must have at least one entry; entry 0 is the starting animation.
        selectedAnimation = animationList[0];

        // The frame count comes from the down-facing list and is used for every direction.
        div = selectedAnimation.duration / selectedAnimation.animDO.Count;
        // Components are found by child order, so the prefab's children must be in this order.
        shadow = transform.GetChild(0).GetComponent<ChemistGroundShadow>();
        mainRenderer = transform.GetChild(1).GetComponent<SpriteRenderer>();

        animalCollider = transform.GetChild(2).GetComponent<AnimalCollider>();
        animalColliderTracker = transform.GetChild(3).GetComponent<AnimalColliderTracker>();
        // The tracker is initialised before SETUP so that subclasses can enable or disable it
        // there.
        animalColliderTracker.INIT(this);

        SETUP();
    }
    protected virtual void SETUP()
    {
        tCounterLoop = 0;
        counterLoop = selectedAnimation.GetLoop;
        SET_MOVE_RANDOM();
    }
    public virtual void UPDATE()
    {

        if (STATE == ANIMAL_ENUM.ANIMAL_STATE.MOVE)
        {
            // Each frame of contact restarts the reversal timer and aims dirMove at defaultPos
            // again.
            if (animalCollider.isCollide)
            {
                tMove = 0;
                MOVE_BACK_TO_SPAWN_POINT();
            }

            // For a chicken with durReverse 2, the animal heads home for 2 seconds after its last
            // contact, then takes a random direction.
            if (tMove < durReverse)
            {
                tMove += Time.deltaTime;
                if (tMove >= durReverse)
                {
                    SET_MOVE_RANDOM();
                }
            }

            MOVE();
        }

        RUN_ANIMATION();
    }
    protected virtual void MOVE()
    {
        SetDirection();
        transform.Translate(moveSpeed * Time.deltaTime * dirMove);
        // Rewrites z from the new y, so depth follows vertical position.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.y / ZDiv);
    }
    protected void MOVE_BACK_TO_SPAWN_POINT()
    {
        // Degrees are converted back to radians, so the net result is the unit vector toward
        // defaultPos.
        nAngle = Mathf.Atan2(defaultPos.y - transform.position.y, defaultPos.x - transform.position.x) * 180 / Mathf.PI;
        radian = nAngle * (Mathf.PI / 180);
        dirMove = new Vector2(Mathf.Cos(radian), Mathf.Sin(radian));
    }
    protected void SET_MOVE(Vector2 _dirMove)
    {
        dirMove = _dirMove;
    }
    protected void SET_MOVE_RANDOM()
    {
        dirMove = FungsiJagat.GetRandomVectorDir();
    }
    protected void SetDirection()
    {
        // currentDirection chooses which sprite list ANIMATION reads from.
        tempDir = FungsiJagat.GetDirectionFromVector(dirMove);
        if (currentDirection == tempDir) return;
        currentDirection = tempDir;
    }
    protected void CHANGE_ANIMATION(int _indexAnimation)
    {
        // The index is kept so that subclasses can match their sounds to it.
        selectedIndexAnimation = _indexAnimation;
        selectedAnimation = animationList[_indexAnimation];
        tAnim = 0;
        selectedIndexFrame = 0;
        div = selectedAnimation.duration / selectedAnimation.animDO.Count;
    }
    protected void CHANGE_ANIMATION(AnimalAnimationSimple _newAnim)
    {
        // -1 marks an animation reached through nextAnimation, so index checks in subclasses never
        // match it.
        selectedIndexAnimation = -1;
        selectedAnimation = _newAnim;
        tAnim = 0;
        selectedIndexFrame = 0;
        div = selectedAnimation.duration / selectedAnimation.animDO.Count;
    }
    protected void RUN_ANIMATION()
    {
        tAnim += Time.deltaTime;

        // At most one frame advances per call: with div 0.25, frame 1 shows once tAnim reaches
        // 0.25 and frame 2 at 0.5.
        if (tAnim <= selectedAnimation.duration)
        {
            if (tAnim >= selectedIndexFrame * div)
            {
                ANIMATION();
                selectedIndexFrame++;
            }
        }
        else
        {
            // Once the duration passes, the cycle restarts from frame 0 and END_ANIMATION counts
            // the finished play.
            tAnim = 0;
            selectedIndexFrame = 0;
            END_ANIMATION();
        }
    }
    protected void ANIMATION()
    {
        switch (currentDirection)
        {
            // Top uses the up list, Bottom and None use the down list, and every other direction
            // uses the side list.
            case GlobalEnum.Direction.Top:
                spriteName = selectedAnimation.animUP[selectedIndexFrame];
                break;
            case GlobalEnum.Direction.Bottom:
            case GlobalEnum.Direction.None:
                spriteName = selectedAnimation.animDO[selectedIndexFrame];
                break;
            default:
                spriteName = selectedAnimation.animLERE[selectedIndexFrame];
                break;
        }

        // If the sprite lookup throws, the name is logged and the sprite is cleared, so the animal
        // stays on screen without a picture.
        try
        {
            mainRenderer.sprite = ChemistTextureAtlasManager.GET_SPRITE(spriteName);
        }
        catch (System.Exception)
        {
            Debug.LogError("null " + spriteName);
            mainRenderer.sprite = null;
        }

        // Right-facing directions reuse the side sprites flipped horizontally; flipX is written
        // only when it changes.
        if (currentDirection == GlobalEnum.Direction.Right ||
            currentDirection == GlobalEnum.Direction.TopRight ||
            currentDirection == GlobalEnum.Direction.RightBottom)
        {
            if (!mainRenderer.flipX) mainRenderer.flipX = true;
        }
        else
        {
            if (mainRenderer.flipX) mainRenderer.flipX = false;
        }
    }
    protected virtual void END_ANIMATION()
    {
        tCounterLoop++;
        if (tCounterLoop >= counterLoop)
        {
            tCounterLoop = 0;
            if (selectedAnimation.nextAnimation == null)
            {
                // Range with int arguments excludes totalAnimList, so every index from 0 to
                // totalAnimList - 1 can be picked.
                rand = UnityEngine.Random.Range(0, totalAnimList);
                CHANGE_ANIMATION(rand);
            }
            else
            {
                CHANGE_ANIMATION(selectedAnimation.nextAnimation);
            }

            counterLoop = selectedAnimation.GetLoop;
            STATE = selectedAnimation.state;

            // A new random direction is set only when no reversal is running, so walking home is
            // not cut short.
            if (STATE == ANIMAL_ENUM.ANIMAL_STATE.MOVE && tMove >= durReverse)
            {
                SET_MOVE_RANDOM();
            }
        }
    }
    #endregion

    #region Getter Setter
    public Vector3 DefaultPosition { set => defaultPos = value; }
    public float MoveSpeed { set => moveSpeed = value; }
    public AnimalCollider ANIMAL_COLLIDER => animalCollider;
    public AnimalColliderTracker ANIMAL_COLLIDER_TRACKER => animalColliderTracker;
    #endregion

    #region Unity Method
    /// <summary>
    /// Switching active also registers or unregisters the animal with the battle's pooling
    /// controller.
    /// </summary>
    public bool active
    {
        set
        {
            gameObject.SetActive(value);
            BattleController.Instance.animalPoolingController.RegisterActiveAnimal(this, value);
        }
    }
    #endregion
}
