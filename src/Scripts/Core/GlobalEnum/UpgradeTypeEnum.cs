/*
 * Stat upgrade kinds: HP = 0 and STAMINA = 1.
 */
using UnityEngine;

namespace GlobalEnum
{
    public enum UpgradeType
    {
        HP      = 0,
        STAMINA = 1,
    }
}
