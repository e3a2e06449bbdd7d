/*
 * Keeps the A* pathfinding graphs in step with 2D colliders that change at runtime. A static
 * instance is set on Awake and cleared on destroy. Each update is a GraphUpdateObject built from a
 * collider's world bounds and handed to the active AstarPath. ObjectActivate orders activation so
 * that each affected area is rescanned, and GraphStackingDeactive pairs an object with a list of
 * its colliders.
 */
using Pathfinding;
using System.Collections.Generic;
using UnityEngine;

public class AStarScanner : MonoBehaviour {
    private static AStarScanner instance;
    public static AStarScanner Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    bool debugActive = false;

    bool debugDeactive = false;

    public void UpdateGraphs(Collider2D col)
    {
        // Only the area covered by the collider's current world bounds is rescanned, not the whole
        // graph.
        GraphUpdateObject guo = new GraphUpdateObject(col.bounds);
        AstarPath.active.UpdateGraphs(guo);
    }

    public void ObjectActivate(GameObject go, bool isActive)
    {
        // GetComponentsInChildren without includeInactive skips inactive children, so this list
        // fits the deactivate branch; the activate branch collects again once the object is
        // active.
        Component[] cols = go.GetComponentsInChildren(typeof(Collider2D));
        if (isActive)
        {
            go.SetActive(isActive);
            cols = go.GetComponentsInChildren(typeof(Collider2D));
            foreach (Component com in cols)
            {
                GraphUpdateObject guo = new GraphUpdateObject(((Collider2D)com).bounds);
                AstarPath.active.UpdateGraphs(guo);
            }
        }
        else
        {
            foreach (Component com in cols)
            {
                Collider2D col = (Collider2D)com;
                // Bounds are read while the collider is still active, because a disabled collider
                // reports empty bounds.
                Bounds tempBounds = col.bounds;
                col.gameObject.SetActive(false);
                GraphUpdateObject guo = new GraphUpdateObject(tempBounds);
                AstarPath.active.UpdateGraphs(guo);
                // Each collider's object is switched back on here; the whole object is hidden only
                // by the final SetActive on go.
                col.gameObject.SetActive(true);
            }
            go.SetActive(isActive);
        }

    }
}
public class GraphStackingDeactive
{
    public GameObject go;
    public List<Component> colliders;

    public GraphStackingDeactive()
    {
        // The list starts empty rather than null.
        colliders = new List<Component>();
    }
}
