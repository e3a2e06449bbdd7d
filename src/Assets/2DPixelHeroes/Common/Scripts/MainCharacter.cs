/*
 * Base component for 2D characters. It moves the transform toward a waypoint one axis at a time,
 * and it derives depth (z) from height (y) so that characters lower on screen sort in front. It
 * also tracks facing, checks for obstacles with raycasts and finds nearby interactive objects.
 * Effective speed combines moveSpeed, extraSpeed and an energy percentage that Awake sets to 100.
 * MoveToWaypoint and MoveToBathpoint call Move or MoveBath once per call, and all the distance
 * getters treat a null destPoint as zero distance. KnockBack only records its parameters and
 * switches stateMove, which other code reads through STATE_MOVE.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;
using CharacterChemist;

public class MainCharacter : MonoBehaviour
{
    [SerializeField]
    protected SpriteRenderer spriteRenderer;
    /// <summary>
    /// Length of the obstacle rays in CheckRayX and CheckRayY; GetInteractiveObject casts twice
    /// this far (40).
    /// </summary>
    protected float rayDistance = 20f;
    protected Vector2 rayDirection;
    protected int rayLayerMask;
    protected int objectLayerMask;
    /// <summary>
    /// Divisor for the depth value: z = y/10 + offsetPosition.y/10. For example, y 50 with offset y
    /// -20 gives z 3, so a lower y gives a smaller z.
    /// </summary>
    protected readonly float ZDiv = 10f;
    [SerializeField]
    protected float moveSpeed;
    protected float energySpeed;
    protected float energyExtraSpeed;
    [SerializeField]
    protected Vector2 offsetPosition;
    [SerializeField]
    protected CharacterStatus _characterStatus;

    [SerializeField]
    protected GlobalEnum.Direction currentDirection;
    protected CharacterIDEnum.CharacterType cType;

    protected bool isHitted;

    protected GlobalEnum.Direction extraDirection /* the extra diagonal direction*/;
    float extraSpeed;
    IEnumerator routineKnockback;

    protected GlobalEnum.StateMove stateMove;
    protected float durationKnockback;
    protected float defaultDurationKnockback;
    /// <summary>
    /// Base knockback time, scaled by the power passed to KnockBack; power 2 gives 0.2.
    /// </summary>
    [SerializeField] private float DEF_DUR_KNOCKBACK = 0.1f;

    protected float powerKnockback;

    protected float durationWaitAfterKnockback;

    protected Vector2 movementKnockback;

    protected Vector3 savedPosition;

    protected bool errorCheck = false;
    NPCWaypoint DestPoint;
    /// <summary>
    /// Setting this raises OnDestPointChange on every assignment, even when the same waypoint is
    /// assigned again. Null is allowed; the distance getters then return 0, so nothing moves and
    /// waypointReach is true.
    /// </summary>
    public NPCWaypoint destPoint
    {
        get
        {
            return DestPoint;
        }
        set
        {
            DestPoint = value;
            if (OnDestPointChange != null)
                OnDestPointChange(this, EventArgs.Empty);
        }
    }

    protected EventHandler OnDestPointChange;

    protected float speedX;
    protected float speedY;

    /// <summary>
    /// Steps toward destPoint on x, then on y, in the same call, so both axes can move in one
    /// frame. An axis moves only while its distance is over 1 unit. If a step passes the waypoint,
    /// the position captured at the start of the call is written back with only that axis replaced
    /// by the waypoint coordinate.
    /// </summary>
    public virtual void MoveToWaypoint()
    {
        var currentYPos = transform.position;
        if (CheckXDistToWaypoint > 1f)
        {
            if (destPoint.WAYPOINT_POSITION.x > transform.position.x)
            {
                Move(1f, 0f);
                if (transform.position.x >= destPoint.WAYPOINT_POSITION.x)
                {
                    currentYPos.x = destPoint.WAYPOINT_POSITION.x;
                    transform.position = currentYPos;
                }
            }
            else if (destPoint.WAYPOINT_POSITION.x < transform.position.x)
            {
                Move(-1f, 0f);
                if (transform.position.x <= destPoint.WAYPOINT_POSITION.x)
                {
                    currentYPos.x = destPoint.WAYPOINT_POSITION.x; ;
                    transform.position = currentYPos;
                }
            }
        }

        if (CheckYDistToWaypoint > 1f)
        {
            if (destPoint.WAYPOINT_POSITION.y > transform.position.y)
            {
                Move(0f, 1f);
                if (transform.position.y >= destPoint.WAYPOINT_POSITION.y)
                {
                    currentYPos.y = destPoint.WAYPOINT_POSITION.y;
                    transform.position = currentYPos;
                }
            }
            else if (destPoint.WAYPOINT_POSITION.y < transform.position.y)
            {
                Move(0f, -1f);
                if (transform.position.y <= destPoint.WAYPOINT_POSITION.y)
                {
                    currentYPos.y = destPoint.WAYPOINT_POSITION.y;
                    transform.position = currentYPos;
                }
            }
        }
    }

    /// <summary>
    /// Same axis order and snapping as MoveToWaypoint, but it steps through MoveBath, so positions
    /// are not rounded to whole units.
    /// </summary>
    protected virtual void MoveToBathpoint()
    {
        var currentYPos = transform.position;
        if (CheckXDistToWaypoint > 1f)
        {
            if (destPoint.WAYPOINT_POSITION.x > transform.position.x)
            {
                MoveBath(1f, 0f);
                if (transform.position.x >= destPoint.WAYPOINT_POSITION.x)
                {
                    currentYPos.x = destPoint.WAYPOINT_POSITION.x;
                    transform.position = currentYPos;
                }
            }
            else if (destPoint.WAYPOINT_POSITION.x < transform.position.x)
            {
                MoveBath(-1f, 0f);
                if (transform.position.x <= destPoint.WAYPOINT_POSITION.x)
                {
                    currentYPos.x = destPoint.WAYPOINT_POSITION.x; ;
                    transform.position = currentYPos;
                }
            }
        }

        if (CheckYDistToWaypoint > 1f)
        {
            if (destPoint.WAYPOINT_POSITION.y > transform.position.y)
            {
                MoveBath(0f, 1f);
                if (transform.position.y >= destPoint.WAYPOINT_POSITION.y)
                {
                    currentYPos.y = destPoint.WAYPOINT_POSITION.y;
                    transform.position = currentYPos;
                }
            }
            else if (destPoint.WAYPOINT_POSITION.y < transform.position.y)
            {
                MoveBath(0f, -1f);
                if (transform.position.y <= destPoint.WAYPOINT_POSITION.y)
                {
                    currentYPos.y = destPoint.WAYPOINT_POSITION.y;
                    transform.position = currentYPos;
                }
            }
        }
    }

    /// <summary>
    /// Sets energySpeed to 100 so the EnergySpeed/100 factor in MoveSpeed starts at 1.
    /// </summary>
    protected virtual void Awake()
    {
        stateMove = GlobalEnum.StateMove.MOVE;
        energySpeed = 100f;
    }

    public virtual void CharacterUpdate()
    {
    }

    /// <summary>
    /// Moves by direction × MoveSpeed × deltaTime and rounds each moved axis to a whole unit. If
    /// the step is under half a unit it rounds back, so nothing moves: speed 20 at deltaTime 0.016
    /// gives 0.32, and round(10.32) is 10. Speed 60 gives 0.96, and round(10.96) is 11.
    /// rayDirection keeps the last input so that the raycasts and the circle cast face the way of
    /// travel.
    /// </summary>
    protected virtual void Move(float _x, float _y)
    {
        if (_x == 0f && _y == 0f)
        {
            return;
        }

        rayDirection.Set(_x, _y);

        float x = gameObject.transform.localPosition.x;
        float y = gameObject.transform.localPosition.y;

        if (_x != 0f)
        {
            x = Mathf.Round(gameObject.transform.localPosition.x + (_x * (MoveSpeed * Time.deltaTime)));
        }
        if (_y != 0f)
        {
            y = Mathf.Round(gameObject.transform.localPosition.y + (_y * (MoveSpeed * Time.deltaTime)));
        }

        // The depth is recomputed from the new y on every move (see ZDiv).
        var z = ((float)(y / ZDiv) + (offsetPosition.y / ZDiv));

        gameObject.transform.localPosition = new Vector3(x, y, z);
    }

    /// <summary>
    /// Same as Move but without rounding, so fractional positions and very small steps still move
    /// the character.
    /// </summary>
    protected virtual void MoveBath(float _x, float _y)
    {
        if (_x == 0f && _y == 0f)
        {
            return;
        }

        rayDirection.Set(_x, _y);

        float x = gameObject.transform.localPosition.x;
        float y = gameObject.transform.localPosition.y;

        if (_x != 0f)
        {
            x = gameObject.transform.localPosition.x + (_x * (MoveSpeed * Time.deltaTime));
        }
        if (_y != 0f)
        {
            y = gameObject.transform.localPosition.y + (_y * (MoveSpeed * Time.deltaTime));
        }

        var z = ((float)(y / ZDiv) + (offsetPosition.y / ZDiv));

        gameObject.transform.localPosition = new Vector3(x, y, z);
    }

    /// <summary>
    /// The base version only clears IsHitted, and only while the character is alive.
    /// </summary>
    public virtual void Hit(Vector3 currentPos = default, Vector3 targetPos = default)
    {
        if (IS_DIED == false)
        {
            IsHitted = false;
        }
    }

    /// <summary>
    /// Stores the knockback state without moving anything. Duration is 0.1 × power (power 3 gives
    /// 0.3), the wait afterwards is fixed at 0.1, and the direction comes from the two positions.
    /// </summary>
    public void KnockBack(float _powerKnockBack, Vector3 currentPos, Vector3 targetPos)
    {
        durationKnockback = DEF_DUR_KNOCKBACK * _powerKnockBack;
        defaultDurationKnockback = DEF_DUR_KNOCKBACK * _powerKnockBack;
        powerKnockback = _powerKnockBack;
        durationWaitAfterKnockback = 0.1f;
        movementKnockback = FungsiJagat.GetDirectionV2From2Position(currentPos, targetPos);
        stateMove = GlobalEnum.StateMove.KNOCK_BACK;
    }

    public virtual bool Sit(ChairObject _chair)
    {
        return false;
    }

    public virtual void StandUpFromChair()
    {
        
    }

    public virtual void Sleep()
    {
    }

    public virtual void Sleep(BedObject _bed)
    {
    }

    /// <summary>
    /// The tiny Move step rounds x to a whole unit and recomputes z from the new y, so a placed
    /// character gets correct depth at once. It also turns rayDirection to the right.
    /// </summary>
    public virtual void SetPosition(Vector3 _position)
    {
        transform.localPosition = _position;
        Move(0.1f, 0f);
    }

    /// <summary>
    /// Circle-casts with radius 30 along rayDirection, reaching 40. NPCs cast from the transform
    /// position, and every other character casts from POSITION, which includes the offset. Only
    /// hits carrying a component of type E are kept, ordered nearest first by their distance from
    /// that same origin. No hits gives an empty list.
    /// </summary>
    public List<E> GetInteractiveObject<E>()
    {
        List<E> result = new List<E>();
        Dictionary<Collider2D, float> check = new Dictionary<Collider2D, float>();
        RaycastHit2D[] objectsHit = Physics2D.CircleCastAll((this is NPC) ? transform.position : POSITION , 30f , rayDirection, rayDistance * 2f, objectLayerMask);
        foreach (var hit in objectsHit)
        {
            if (hit.collider != null && hit.distance <= rayDistance * 2f && hit.collider.GetComponent<E>() != null)
            {
                check.Add(hit.collider, Vector3.Distance((this is NPC) ? transform.position : POSITION, hit.collider.transform.position));
            }
        }

        if (check.Count > 0)
        {
            foreach (var key in check.OrderBy(key => key.Value))
            {
                result.Add(key.Key.GetComponent<E>());
            }
        }
        check = null;

        return result;
    }

    public virtual void SetCharacterColor(Color _color)
    {
        spriteRenderer.color = _color;
    }

    public virtual void SetDirection(GlobalEnum.Direction dir)
    {
        currentDirection = dir;
    }

    /// <summary>
    /// Maps an eight-way direction onto four facings: the two right diagonals give Right,
    /// BottomLeft and LeftTop give Left, and None gives Bottom. extraDirection keeps the raw
    /// direction. The method returns true only when the facing changes. The Bottom/None case sets
    /// the facing before the comparison, so that case always returns false. A value not listed
    /// leaves newDir as None.
    /// </summary>
    public bool SetDirection(Vector2 move)
    {
        GlobalEnum.Direction newDirection = FungsiJagat.GetDirectionFromVector(move);
        GlobalEnum.Direction newDir = GlobalEnum.Direction.None;

        extraDirection = newDirection;
        switch (newDirection)
        {
            case GlobalEnum.Direction.Top:
                newDir = GlobalEnum.Direction.Top;
                break;
            case GlobalEnum.Direction.TopRight:
            case GlobalEnum.Direction.Right:
            case GlobalEnum.Direction.RightBottom:
                newDir = GlobalEnum.Direction.Right;
                break;
            case GlobalEnum.Direction.None:
            case GlobalEnum.Direction.Bottom:
                newDir = GlobalEnum.Direction.Bottom;
                SetDirection(GlobalEnum.Direction.Bottom);
                break;
            case GlobalEnum.Direction.BottomLeft:
            case GlobalEnum.Direction.Left:
            case GlobalEnum.Direction.LeftTop:
                newDir = GlobalEnum.Direction.Left;
                break;
        }

        if (currentDirection != newDir)
        {
            SetDirection(newDir);
            return true;
        }

        return false;
    }

    public virtual void SetCharacterOnEvent(bool _isDynamic)
    {
    }

    public virtual void SetCharacterOnGame()
    {
    }

    public virtual void SetEventWaypoint(NPCWaypoint _waypoint, bool isNextMove, bool isReversed)
    {
    }

    /// <summary>
    /// Casts horizontally from the transform along the sign of rayDirection.x. A hit counts only
    /// between 1 and rayDistance away. For PLAYER characters, the AreaEnemy, Helper and
    /// HelperTarget layers never block.
    /// </summary>
    public virtual bool CheckRayX
    {
        get
        {
            bool isRay = false;
            Vector2 direction = new Vector2(rayDirection.x, 0f);
            RaycastHit2D hit = Physics2D.Raycast(transform.position, direction, rayDistance, rayLayerMask);
            if (hit.collider != null && hit.distance <= rayDistance && hit.distance >= 1f)
            {
                if ((hit.collider.gameObject.layer == LayerMask.NameToLayer("AreaEnemy")
                    || hit.collider.gameObject.layer == LayerMask.NameToLayer("Helper")
                    || hit.collider.gameObject.layer == LayerMask.NameToLayer("HelperTarget")) && cType == CharacterIDEnum.CharacterType.PLAYER)
                    isRay = false;
                else
                    isRay = true;
            }
            return isRay;
        }
    }

    /// <summary>
    /// Vertical counterpart of CheckRayX, with the same distance window and the same layers ignored
    /// for players.
    /// </summary>
    public virtual bool CheckRayY
    {
        get
        {
            bool isRay = false;
            Vector2 direction = new Vector2(0f, rayDirection.y);
            RaycastHit2D hit = Physics2D.Raycast(transform.position, direction, rayDistance, rayLayerMask);
            if (hit.collider != null && hit.distance <= rayDistance && hit.distance >= 1f)
            {
                if ((hit.collider.gameObject.layer == LayerMask.NameToLayer("AreaEnemy")
                    || hit.collider.gameObject.layer == LayerMask.NameToLayer("Helper")
                    || hit.collider.gameObject.layer == LayerMask.NameToLayer("HelperTarget")) && cType == CharacterIDEnum.CharacterType.PLAYER)
                    isRay = false;
                else
                    isRay = true;
            }
            return isRay;
        }
    }

    /// <summary>
    /// Unit step toward the waypoint with the same priority as MoveToWaypoint: x while it is over 1
    /// unit away, then y. It returns zero once both are within 1 unit or when destPoint is null.
    /// </summary>
    protected Vector2 GetDestDirection
    {
        get
        {
            var currentYPos = transform.position;
            if (CheckXDistToWaypoint > 1f)
            {
                if (destPoint.WAYPOINT_POSITION.x > transform.position.x)
                {
                    return new Vector2(1f, 0f);
                }
                else if (destPoint.WAYPOINT_POSITION.x < transform.position.x)
                {
                    return new Vector2(-1f, 0f);
                }
            }

            if (CheckYDistToWaypoint > 1f)
            {
                if (destPoint.WAYPOINT_POSITION.y > transform.position.y)
                {
                    return new Vector2(0f, 1f);
                }
                else if (destPoint.WAYPOINT_POSITION.y < transform.position.y)
                {
                    return new Vector2(0f, -1f);
                }
            }

            return Vector2.zero;
        }
    }

    public Vector2 RayDirection { get { return rayDirection; } }

    public bool IsHitted { get { return isHitted; } set { isHitted = value; } }
    /// <summary>
    /// The result is (moveSpeed + extraSpeed) × EnergySpeed/100, or 0 when moveSpeed is not
    /// positive, in which case extraSpeed is ignored. For example, 80 plus 20 at energy 50 gives
    /// 50.
    /// </summary>
    public virtual float MoveSpeed
    {
        get
        {
            return (((moveSpeed) > 0f ? (moveSpeed + extraSpeed) : 0f) * (EnergySpeed / 100));
        }
        set
        {
            Debug.Log("SOMEONE SET YOU RIGHT : " + gameObject.name);
            moveSpeed = value;
        }
    }
    /// <summary>
    /// The getter adds energyExtraSpeed, but the setter writes only the base energySpeed.
    /// </summary>
    public float EnergySpeed
    {
        get
        {
            return (energySpeed + energyExtraSpeed);
        }
        set
        {
            energySpeed = value;
        }
    }

    public float ExtraSpeed
    {
        get
        {
            return extraSpeed;
        }
        set
        {
            extraSpeed = value;
        }
    }
    public GlobalEnum.StateMove STATE_MOVE { get { return stateMove; } }
    /// <summary>
    /// Both the getter and the setter add offsetPosition. Setting p therefore places the transform
    /// at p + offset, and reading afterwards returns p + 2 × offset.
    /// </summary>
    public Vector3 POSITION { get { return transform.position + (Vector3)offsetPosition; } set { transform.position = value + (Vector3)offsetPosition; } }
    public Vector3 LOCAL_POSITION { get { return transform.localPosition + (Vector3)offsetPosition; } }
    public CharacterIDEnum.CharacterType CharaType { get { return cType; } }

    public GlobalEnum.Direction CurrentDirection { get { return currentDirection; } }
    public GlobalEnum.Direction ExtraDirection { get { return extraDirection; } set { extraDirection = value; } }
    public CharacterStatus characterStatus { get { return _characterStatus; } }

    public bool IS_DIED { get { return _characterStatus.Is_Died; } }

    /// <summary>
    /// Faces the waypoint along the axis with the larger distance. Equal distances, or a waypoint
    /// level with the character on that axis, leave the facing as it is.
    /// </summary>
    public void SetFacingDirection()
    {
        if (destPoint == null)
        {
            return;
        }

        if (CheckXDistToWaypoint > CheckYDistToWaypoint)
        {
            if (destPoint.WAYPOINT_POSITION.x > transform.localPosition.x)
            {
                SetDirection(GlobalEnum.Direction.Right);
            }
            else if (destPoint.WAYPOINT_POSITION.x < transform.localPosition.x)
            {
                SetDirection(GlobalEnum.Direction.Left);
            }
        }
        else if (CheckXDistToWaypoint < CheckYDistToWaypoint)
        {
            if (destPoint.WAYPOINT_POSITION.y > transform.localPosition.y)
            {
                SetDirection(GlobalEnum.Direction.Top);
            }
            else if (destPoint.WAYPOINT_POSITION.y < transform.localPosition.y)
            {
                SetDirection(GlobalEnum.Direction.Bottom);
            }
        }
    }

    /// <summary>
    /// Mirror of SetFacingDirection: it faces away from the waypoint under the same axis rules.
    /// </summary>
    public void SetReverseFacingDirection()
    {
        if (destPoint == null)
        {
            return;
        }

        if (CheckXDistToWaypoint > CheckYDistToWaypoint)
        {
            if (destPoint.WAYPOINT_POSITION.x > transform.localPosition.x)
            {
                SetDirection(GlobalEnum.Direction.Left);
            }
            else if (destPoint.WAYPOINT_POSITION.x < transform.localPosition.x)
            {
                SetDirection(GlobalEnum.Direction.Right);
            }
        }
        else if (CheckXDistToWaypoint < CheckYDistToWaypoint)
        {
            if (destPoint.WAYPOINT_POSITION.y > transform.localPosition.y)
            {
                SetDirection(GlobalEnum.Direction.Bottom);
            }
            else if (destPoint.WAYPOINT_POSITION.y < transform.localPosition.y)
            {
                SetDirection(GlobalEnum.Direction.Top);
            }
        }
    }

    /// <summary>
    /// Distances are measured from localPosition, not from the world position used in the movement
    /// comparisons.
    /// </summary>
    protected float CheckXDistToWaypoint
    {
        get
        {
            if (destPoint == null)
                return 0f;

            return Mathf.Abs(destPoint.WAYPOINT_POSITION.x - transform.localPosition.x);
        }
    }
    protected float CheckYDistToWaypoint {
        get
        {
            if (destPoint == null)
                return 0f;

            return Mathf.Abs(destPoint.WAYPOINT_POSITION.y - transform.localPosition.y);
        }
    }

    /// <summary>
    /// True when both axes are within 1 unit, which matches the threshold at which MoveToWaypoint
    /// stops stepping.
    /// </summary>
    public bool waypointReach
    {
        get
        {
            bool reach = false;
            if (CheckXDistToWaypoint <= 1f && CheckYDistToWaypoint <= 1f)
            {
                reach = true;
            }
            return reach;
        }
    }

    /// <summary>
    /// Divides the larger axis distance by the raw moveSpeed, so extraSpeed and energy are ignored.
    /// For example, x 120, y 30 and speed 60 give 2 seconds. Equal distances give 0.
    /// </summary>
    protected float GetWaypointTravelTime
    {
        get
        {
            float calculateTime = 0f;
            if (CheckXDistToWaypoint > CheckYDistToWaypoint)
            {
                calculateTime = CheckXDistToWaypoint / moveSpeed;
            }
            else if (CheckXDistToWaypoint < CheckYDistToWaypoint)
            {
                calculateTime = CheckYDistToWaypoint / moveSpeed;
            }

            return calculateTime;
        }
    }

    public Vector2 OffsetPosition { get { return offsetPosition; } }
}
