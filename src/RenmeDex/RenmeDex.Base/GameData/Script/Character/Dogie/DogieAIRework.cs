/*
 * Follows a target object on its own. Start requests a path to the target's position raised 40 on
 * y and repeats the request every 0.5 s from the waypoint being walked to. Update moves the
 * transform toward the current waypoint at speed units per second and advances the index once
 * within nextWayPointDistance. With no target at Start, it only logs and never schedules repeat
 * paths.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Pathfinding;

[RequireComponent(typeof(Seeker))]
public class DogieAIRework : MonoBehaviour
{
    [SerializeField]
    private List<Vector3> m_pathWaypointList;
    public GameObject target;
    public Path path;
    private Vector2 direction;
    public GlobalEnum.Direction prevDirection;

    public float updateRate = 2f;
    public float speed = 400f;
    public float nextWayPointDistance = 0.5f;

    /// <summary>
    /// Added to the target's position, so the path ends 40 units above it.
    /// </summary>
    private Vector3 m_targetOffset = new Vector3(0, 40f, 0);
    private Vector3 m_lastPosition;
    private Seeker m_seeker;

    [SerializeField]
    private int m_currentWayPoint = 0;
    [SerializeField]
    private Vector2 m_currentDestinationPoint;
    public bool pathIsEnded = false;

    void Start()
    {
        m_seeker = GetComponent<Seeker>();

        m_pathWaypointList = new List<Vector3>();

       
        if(target == null)
        {
            Debug.Log("NO Target");
            return;
        }
        // These replace any inspector values once a target exists.
        speed = 150f;
        updateRate = 0.25f;
        nextWayPointDistance = 3f;
        m_seeker.StartPath(transform.position, target.transform.position + m_targetOffset, OnPathComplete);
        // The method is named by string, so renaming UpdatePath stops the repeats without a
        // compile error.
        InvokeRepeating("UpdatePath", 0.5f, 0.5f);
        m_lastPosition = transform.position;

    }

    private void Update()
    {
        if (target == null || path == null)
            return;

        // Past the last waypoint the object stands still until a new path rewinds the index.
        if (m_currentWayPoint >= path.vectorPath.Count)
        {
            pathIsEnded = true;
            return;
        }
        else
        {
            pathIsEnded = false;
        }

        // The heading is only stored in the direction field; it does not affect the movement
        // below.
        float speedMagnitude = (transform.position).magnitude;
        Vector3 dir = (path.vectorPath[m_currentWayPoint] - m_lastPosition).normalized;

        Vector2 newDir = new Vector2(dir.x / speedMagnitude, dir.y / speedMagnitude).normalized;
        direction = newDir;

        // Recorded before moving, so the next frame's heading runs from this frame's start
        // position.
        m_lastPosition = transform.position;

        transform.position = Vector2.MoveTowards(transform.position, path.vectorPath[m_currentWayPoint], speed * Time.deltaTime);
        m_currentDestinationPoint = path.vectorPath[m_currentWayPoint];

        if (Vector2.Distance(transform.position, path.vectorPath[m_currentWayPoint]) < nextWayPointDistance)
        {
            m_currentWayPoint++;
        }
    }

    private void OnPathComplete(Path p)
    {
        if (!p.error)
        {
            path = p;
            m_pathWaypointList = path.vectorPath;
            m_currentWayPoint = 0;
        }
    }

    private void UpdatePath()
    {
        // A new request is sent only when the Seeker has finished the previous one.
        if (m_seeker.IsDone())
        {
            m_seeker.StartPath(m_currentDestinationPoint, target.transform.position + m_targetOffset, OnPathComplete);
        }
    }
}
