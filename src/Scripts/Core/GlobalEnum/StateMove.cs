/*
 * Movement states numbered implicitly 0 to 2, so MOVE is the default value.
 */
using UnityEngine;

namespace GlobalEnum
{
    public enum StateMove
    {
        MOVE,
        KNOCK_BACK,
        NO_KNOCK_BACK,
    }
////////////////////////////////////////////////////////////////////////////////
}
