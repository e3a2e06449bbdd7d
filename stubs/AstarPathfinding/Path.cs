// Stand-in for the A* Pathfinding Project's path (Pathfinding.Path, OnPathDelegate): the way points that a
// Seeker found, here the straight line from the start to the end.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public delegate void OnPathDelegate(Path p);

    public class Path
    {
        public List<Vector3> vectorPath;
        /// <summary>
        /// Never set in this stub; the A* Pathfinding Project sets it when a search fails.
        /// </summary>
        public bool error;

        internal Path(Vector3 start, Vector3 end)
        {
            vectorPath = new List<Vector3> { start, end };
        }
    }
}
