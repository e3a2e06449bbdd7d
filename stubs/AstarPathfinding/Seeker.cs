// Stand-in for the A* Pathfinding Project's Seeker (Pathfinding.Seeker): answers a path request with the
// straight path from the start to the end, through the callback, on a later frame, as the real one answers
// once its search has run. A new request replaces the one still waiting.
using UnityEngine;

namespace Pathfinding
{
    public class Seeker : MonoBehaviour
    {
        Path pending;
        OnPathDelegate pendingCallback;
        int requestFrame;

        public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
        {
            pending = new Path(start, end);
            pendingCallback = callback;
            requestFrame = Time.frameCount;
            return pending;
        }

        /// <summary>True when no path request is waiting for its answer.</summary>
        public bool IsDone() => pending == null;

        void Update()
        {
            if (pending == null || Time.frameCount <= requestFrame) return;
            var path = pending;
            var callback = pendingCallback;
            pending = null;
            pendingCallback = null;
            callback?.Invoke(path);
        }
    }
}
