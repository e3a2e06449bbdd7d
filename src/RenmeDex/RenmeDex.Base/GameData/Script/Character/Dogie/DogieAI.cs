/*
 * Moves the dog along an A* path toward a target point. Start and UpdateDogiePathOnce request
 * paths from the Seeker, and OnPathComplete stores each successful result and rewinds to its first
 * waypoint. FIXED_UPDATE, which Unity does not call by that name, steps the transform toward the
 * current waypoint while DogieManager reports chasing or an interaction and the dog is not hidden.
 * Each step also picks a facing through DogieDirection, which drives the animation and the two
 * shadow objects. Reaching the last waypoint of an interaction raises the grooming or feeding
 * callback once, and Reset and NewReset rewind the walk and aim it at the player.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Pathfinding;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(Seeker))]
public class DogieAI : MonoBehaviour
{
    /// <summary>
    /// After UpdatePathOnce this refers to the same list object as path.vectorPath, so clearing
    /// either one clears both.
    /// </summary>
    public List<Vector3> tyr;
    public Vector3 target;
    private Seeker seeker;
    private Rigidbody2D rb2d;
    private DogieManager dogieManager;

    /// <summary>
    /// Set when the waypoint index passes the end of the path, so the arrival callbacks fire only
    /// on the first call that sees the end; it goes back to false once a new path rewinds the
    /// index.
    /// </summary>
    [HideInInspector]
    public bool pathIsEnded = false;
    public float updateRate = 2f;
    public float speed = 400f;
    /// <summary>
    /// A waypoint counts as reached once the dog is nearer than this; Start replaces any inspector
    /// value with 3.
    /// </summary>
    public float nextWaypointDistance = 0.5f;
    /// <summary>
    /// Index into path.vectorPath; each completed path sets it back to 0.
    /// </summary>
    private int currentWaypoint = 0;
    /// <summary>
    /// The waypoint currently being walked to; the zero vector means none, which makes
    /// UpdatePathOnce plan from the transform instead.
    /// </summary>
    private Vector2 currentPointDest;
    private Vector2 dogiePos;
    private Vector2 pathPos;
    public System.Action OnGroomReach;
    public System.Action OnFeedReach;
    public Vector3 dir;

    public Path path;
    private Vector3 currentpos;
    /// <summary>
    /// Position from before the last move that did not reach a waypoint; headings are measured from
    /// here.
    /// </summary>
    private Vector3 lastpost;

    public ForceMode2D fMode;
    public Vector2 dir2;
    public GlobalEnum.Direction previousDirection;

    float zDiv;

    void Start()
    {
        dogieManager = GetComponent<DogieManager>();
        seeker = GetComponent<Seeker>();
        rb2d = GetComponent<Rigidbody2D>();
        dogiePos = new Vector2();
        pathPos = new Vector2();

        nextWaypointDistance = 3f;
        tyr = new List<Vector3>();
        // The first path runs from the spawn position to whatever target holds before Start.
        seeker.StartPath(transform.position, target, OnPathComplete);
        lastpost = transform.position;
    }

    /// <summary>
    /// Plans from the waypoint already being walked to when that waypoint is closer to the target
    /// than the dog is. For example, dog 100 from the target and waypoint 80 away plans from the
    /// waypoint; otherwise it plans from the dog.
    /// </summary>
    private void UpdatePathOnce()
    {
        float distanceToTarget = (Vector2.Distance(transform.position, target));
        float distanceToMoveAt = (Vector2.Distance(currentPointDest, target));
        if (tyr != null && currentPointDest != new Vector2(0f, 0f) && distanceToTarget > distanceToMoveAt)
        {
            seeker.StartPath(currentPointDest, target, OnPathComplete);
        }
        else
        {
            seeker.StartPath(transform.position, target, OnPathComplete);
        }
        // path here is whatever OnPathComplete last stored; the request just started replaces it
        // only when its callback runs.
        if (path != null && path.vectorPath != null)
        {
            tyr = path.vectorPath;
        }
    }

    public void UpdateDogiePathOnce(Vector3 _target)
    {
        target = _target;
        UpdatePathOnce();
    }

    /// <summary>
    /// Failed searches are ignored, so the previous path and waypoint index stay in use.
    /// </summary>
    public void OnPathComplete(Path p)
    {
        if (!p.error)
        {
            path = p;
            currentWaypoint = 0;
        }

    }

    /// <summary>
    /// Runs only when other code calls it, and uses Time.deltaTime for the step length.
    /// </summary>
    public void FIXED_UPDATE()
    {
        
        if ((dogieManager.isChasing || dogieManager.isFromInteraction) && dogieManager.isHide == false)
        {
            currentpos = transform.position;
            if (path == null)
                return;

            // The index is past the last waypoint, so the walk is over; with isPet the grooming
            // callback fires, otherwise isFeed selects the feeding callback.
            if (currentWaypoint >= path.vectorPath.Count)
            {

                if (pathIsEnded)
                    return;

                pathIsEnded = true;

                if (dogieManager.isFromInteraction)
                {
                    if (dogieManager.isPet)
                    {
                        OnGroomReach?.Invoke();
                    }else if (dogieManager.isFeed)
                    {
                        OnFeedReach?.Invoke();
                    }
                }
                return;
            }
            else
            {
                pathIsEnded = false;
            }

            // Dividing both components by the same positive magnitude and normalizing again keeps
            // the heading from lastpost to the waypoint.
            float speedMagnitude = (transform.position).magnitude;
            dir = ((Vector2)path.vectorPath[currentWaypoint] - (Vector2)lastpost).normalized;

            Vector2 newDir = new Vector2(dir.x / speedMagnitude, dir.y / speedMagnitude).normalized;
            dir2 = newDir;
            DogieDirection(dir2);
            currentPointDest = path.vectorPath[currentWaypoint];
            dogiePos = transform.position;
            pathPos = path.vectorPath[currentWaypoint];

            transform.position = Vector2.MoveTowards(dogiePos, pathPos, speed * Time.deltaTime);
            // Depth follows height on screen: y = 100 gives z = 100 / 10 + 1.5 = 11.5.
            transform.position = new Vector3(transform.position.x, transform.position.y, (transform.position.y / 10) + 1.5f);

            // Reaching a waypoint returns before lastpost is updated, so the next heading is
            // measured from the older position.
            if (Vector2.Distance(transform.position, path.vectorPath[currentWaypoint]) < nextWaypointDistance)
            {
                currentWaypoint++;
                return;
            }
            lastpost = currentpos;
        }
        else
        {
            // Outside chasing or interactions the waypoint is forgotten and speed is set to 0; it
            // stays 0 until other code sets it again.
            currentPointDest = new Vector2(0f, 0f);
            speed = 0f;
        }
        // The same depth rule as the moving branch, applied through DogieManager.POSITION on every
        // call.
        zDiv = (dogieManager.POSITION.y) / 10 + 1.5f;
        dogieManager.POSITION = new Vector3(dogieManager.POSITION.x, dogieManager.POSITION.y, zDiv);
    }

    /// <summary>
    /// Picks one of four facings from a unit heading and shows the matching shadow. Near-diagonals
    /// count as Top or Bottom, steeper headings as Top or Bottom, flatter ones as Left or Right.
    /// The result is passed to the animation and remembered for zero headings.
    /// </summary>
    private void DogieDirection(Vector2 _dir)
    {
        GlobalEnum.Direction direction = GlobalEnum.Direction.Bottom;
        // Components that are equal after rounding to one decimal count as diagonal; for example
        // (0.71, 0.70) gives 0.7 for both, and positive y makes it Top.
        if (System.Math.Round(Mathf.Abs(_dir.y), 1) == System.Math.Round(Mathf.Abs(_dir.x), 1))
        {
            double y = System.Math.Round(_dir.y, 1);
            double x = System.Math.Round(_dir.x, 1);
            if (x > 0 && y > 0)
            {
                direction = GlobalEnum.Direction.Top;
                dogieManager.horizontalShadow.SetActive(false);
                dogieManager.verticalShadow.SetActive(true);
            }
            if (x > 0 && y < 0)
            {
                direction = GlobalEnum.Direction.Bottom;
                dogieManager.horizontalShadow.SetActive(false);
                dogieManager.verticalShadow.SetActive(true);
            }
            if (x < 0 && y < 0)
            {
                direction = GlobalEnum.Direction.Bottom;
                dogieManager.horizontalShadow.SetActive(false);
                dogieManager.verticalShadow.SetActive(true);
            }
            if (x < 0 && y > 0)
            {
                direction = GlobalEnum.Direction.Top;
                dogieManager.horizontalShadow.SetActive(false);
                dogieManager.verticalShadow.SetActive(true);
            }
            // A zero heading keeps the previous facing and leaves the shadows as they were.
            if (x == 0 && y == 0)
            {
                direction = previousDirection;
            }
        }
        else if (Mathf.Abs(_dir.y) >= Mathf.Abs(_dir.x))
        {
            // Mostly vertical; a y of exactly 0 here also counts as Bottom.
            if (_dir.y <= 0)
            {
                direction = GlobalEnum.Direction.Bottom;
                dogieManager.horizontalShadow.SetActive(false);
                dogieManager.verticalShadow.SetActive(true);
            }
            else
            {
                direction = GlobalEnum.Direction.Top;
                dogieManager.horizontalShadow.SetActive(false);
                dogieManager.verticalShadow.SetActive(true);
            }
        }
        else
        {
            // Mostly horizontal, with an x of 0 counted as Right; only these facings show the
            // horizontal shadow.
            if (_dir.x >= 0)
            {
                direction = GlobalEnum.Direction.Right;
                dogieManager.horizontalShadow.SetActive(true);
                dogieManager.verticalShadow.SetActive(false);
            }
            else
            {
                direction = GlobalEnum.Direction.Left;
                dogieManager.horizontalShadow.SetActive(true);
                dogieManager.verticalShadow.SetActive(false);
            }
        }

        dogieManager.characterAnimation.SetDirection(direction);
        previousDirection = direction;
    }

    /// <summary>
    /// Like Reset, but it also empties path.vectorPath, so path must already be set, and the old
    /// waypoints cannot be resumed.
    /// </summary>
    public void NewReset(Vector3 _pos) {
        tyr.Clear();
        currentPointDest = (Vector2)Vector3.zero;
        path.vectorPath.Clear();
        currentpos = _pos;
        lastpost = _pos;
        currentWaypoint = 0;
        target = PlayerCharacter.Instance.POSITION;
    }


    /// <summary>
    /// Rewinds to the first waypoint from the given position and aims at the player. Clearing
    /// currentPointDest makes the next UpdatePathOnce plan from the transform.
    /// </summary>
    public void Reset(Vector3 _pos)
    {
        tyr.Clear();
        currentPointDest = (Vector2)Vector3.zero;
        currentpos = _pos;
        lastpost = _pos;
        currentWaypoint = 0;
        target = PlayerCharacter.Instance.POSITION;
    }
}
