/*
 * Lists notification kinds; POTION_RECIPE is 0, the default.
 */
using UnityEngine;

namespace NotificationEnum{
    public enum NotificationID{
        POTION_RECIPE,
        FOOD_RECIPE,

        RESEARCH,

        REPUTATION_UP,
        REPUTATION_DOWN,

        FAST_TRAVEL
    }
}
