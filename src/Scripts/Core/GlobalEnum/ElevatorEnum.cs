/*
 * Two-state positions for an elevator (TOP or BOTTOM) and a gondola (LEFT or RIGHT).
 */
using UnityEngine;

namespace GlobalEnum
{
    public enum ELEVATOR_STATE
    {
        TOP = 0,
        BOTTOM = 1,
    }

    public enum GONDOLA_STATE
    {
        LEFT = 0,
        RIGHT = 1,
    }
}
