/*
 * Flags an object as stuck when it moved less than minDistance on maxStuckCount checks in a row
 * while trying to move, with one check every intervalLog seconds. With an Enemy component, a check
 * made while the enemy reports IsStop resets the count. Without one, the object is always treated
 * as trying to move.
 */
using UnityEngine;

public class CharacterTrackLog : MonoBehaviour
{
    [SerializeField] private float intervalLog = 0.5f;
    [SerializeField] private float minDistance = 1f;
    [SerializeField] private int maxStuckCount = 3;

    public bool isStuck;

    private Enemy enemy;
    private Vector3 lastPosition;
    private float t;
    private int stuckCount;

    private void Awake()
    {
        enemy = GetComponent<Enemy>();
        lastPosition = transform.position;
    }

    private void Update()
    {
        t += Time.deltaTime;
        if (t < intervalLog)
        {
            return;
        }
        // t is reset to 0 rather than reduced, so time left over past the interval is dropped.
        t = 0f;

        bool _isTryingToMove = enemy == null || !enemy.IsStop;
        float _distance = Vector2.Distance(lastPosition, transform.position);
        // The position is updated on every check, so each distance covers one interval only.
        lastPosition = transform.position;

        if (_isTryingToMove && _distance < minDistance)
        {
            stuckCount++;
        }
        else
        {
            stuckCount = 0;
        }

        // Example: with an interval of 0.5 and a count of 3, about 1.5 seconds of little movement
        // sets isStuck, and one adequate move clears it.
        isStuck = stuckCount >= maxStuckCount;
    }
}
