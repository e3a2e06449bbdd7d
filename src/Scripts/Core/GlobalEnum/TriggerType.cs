/*
 * Timing (BEFORE, AFTER) and source kinds for triggers; in each enum the first member is 0 and the
 * default.
 */
using UnityEngine;

namespace GlobalEnum
{
    public enum TriggerTime 
    {
        BEFORE,
        AFTER,
    }

    public enum TriggerType 
    {
        AREA,
        PORTAL,
        DOOR,
        NPC,
        PLAYER
    }
}
