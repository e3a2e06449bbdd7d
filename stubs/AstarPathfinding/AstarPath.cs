// Stand-in for the A* Pathfinding Project's AstarPath and GraphUpdateObject: the scene's pathfinder, reached
// through AstarPath.active once it is awake. Paths are straight lines here, so there is no graph for a
// graph update to change and UpdateGraphs has nothing to do.
using Pathfinding;
using UnityEngine;

public class AstarPath : MonoBehaviour
{
    public static AstarPath active;

    public void UpdateGraphs(GraphUpdateObject ob)
    {
    }

    void Awake()
    {
        active = this;
    }

    void OnDestroy()
    {
        if (active == this) active = null;
    }
}

namespace Pathfinding
{
    public class GraphUpdateObject
    {
        public Bounds bounds;

        public GraphUpdateObject(Bounds b)
        {
            bounds = b;
        }
    }
}
