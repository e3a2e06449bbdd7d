/*
 * Walks an object along an A* path. UpdatePathOnce asks the Seeker for a path from the current
 * position to target. OnPathComplete keeps only error-free paths and restarts at the first
 * waypoint. Update then moves toward each waypoint at speed units per second and advances once
 * within nextWaypointDistance.
 */
using Pathfinding;
using UnityEngine;

[RequireComponent(typeof(Seeker))]
public class DummyEnemyAStar : MonoBehaviour
{
    public Vector3 target;
    public float speed = 100f;
    public float nextWaypointDistance = 3f;

    private Seeker seeker;
    private Path path;
    private int currentWaypoint;

    public void UpdatePathOnce()
    {
        if (seeker == null)
        {
            seeker = GetComponent<Seeker>();
        }

        seeker.StartPath(transform.position, target, OnPathComplete);
    }

    private void OnPathComplete(Path p)
    {
        if (!p.error)
        {
            path = p;
            currentWaypoint = 0;
        }
    }

    private void Update()
    {
        if (path == null || path.vectorPath == null || currentWaypoint >= path.vectorPath.Count)
        {
            return;
        }

        Vector2 _next = Vector2.MoveTowards(transform.position, path.vectorPath[currentWaypoint], speed * Time.deltaTime);
        // Z is set to y / 10, so depth follows vertical position.
        transform.position = new Vector3(_next.x, _next.y, _next.y / 10f);

        if (Vector2.Distance(transform.position, path.vectorPath[currentWaypoint]) < nextWaypointDistance)
        {
            currentWaypoint++;
        }
    }
}
