/*
 * Steers a group of A* enemies toward shared targets. On Awake, and then every
 * intervalRandomTarget seconds, each enemy gets a randomly picked target position; every
 * intervalUpdatePath seconds each enemy recomputes its path. Time only advances when an outside
 * caller invokes UPDATE once per frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class DummyControllerEnemyAstar : MonoBehaviour
{
    public List<Transform> targetList;
    public List<DummyEnemyAStar> enemyList;
    public float intervalUpdatePath;
    private float tIntervalUpdatePath;
    public float intervalRandomTarget;
    private float tIntervalRandomTarget;
    
    private void Awake()
    {
        RandTarget();
        tIntervalUpdatePath = 0;
        tIntervalRandomTarget = 0;
    }
    private void RandTarget()
    {
        // targetList needs at least one entry; with an empty list the index is out of range.
        Vector2 targetPos = targetList[Random.Range(0, targetList.Count)].position;
        int count = 0;
        foreach (DummyEnemyAStar e in enemyList)
        {
            e.target = targetPos;
            // The path is recomputed right after the target changes, not at the next path
            // interval.
            e.UpdatePathOnce();
            count++;
            // count reaches 11 after the eleventh enemy, so enemies share targets in groups of
            // eleven: indices 0–10 get the first pick, 11–21 the next, and so on. A new pick can
            // repeat an earlier target.
            if(count > 10)
            {
                count = 0;
                targetPos = targetList[Random.Range(0, targetList.Count)].position;
            }
        }
    }
    public void UPDATE()
    {
        tIntervalUpdatePath += Time.deltaTime;
        if(tIntervalUpdatePath > intervalUpdatePath)
        {
            // Resetting to zero drops any time that overshot the interval instead of carrying it
            // over.
            tIntervalUpdatePath = 0;
            UpdatePath();
        }

        tIntervalRandomTarget += Time.deltaTime;
        if(tIntervalRandomTarget > intervalRandomTarget)
        {
            tIntervalRandomTarget = 0;
            RandTarget();
        }
    }

    private void UpdatePath()
    {
        foreach (DummyEnemyAStar e in enemyList)
        {
            e.UpdatePathOnce();
        }
    }
}
