/*
 * Mandragora variants 1 to 4, and states whose values rise through SPAWN, ACTION and END with gaps
 * between.
 */
using UnityEngine;

namespace GlobalEnum
{
    public enum MandragoraID
    {
       NONE = 0,
       Mandra_1 = 1,
       Mandra_2 = 2,
       Mandra_3 = 3,
       Mandra_4 = 4,
    }

    public enum MandragoraState
    {
        NONE  = 0,
        SPAWN = 1,
        ACTION = 5,
        END    = 10,
    }
}
