namespace TimeEnum
{
    /// <summary>
    /// Used to indicate which day it currently is
    /// </summary>
    public enum DayID
    {
        MONDAY,
        TUESDAY,
        WEDNESDAY,
        THURSDAY,
        FRIDAY,
        SATURDAY,
        SUNDAY,
        /// <summary>
        /// SICK_DAY is 7, outside the weekdays, which run from 0 to 6.
        /// </summary>
        SICK_DAY
    }

    /// <summary>
    /// Define what should happen to the day based on the variable
    /// MORNING - Start of day. Everything happens from here
    /// LATEMORNING - Mid day, not all activity but trigger before EVENING
    /// AFTERNOON - Last stage of the day, before EVENING
    /// EVENING - After normal day activity, changes indicated by scene
    /// NIGHT - Night time activity, light change, triggers EVENTS
    /// MIDNIGHT - Night time activity, player will sleep automatically
    /// </summary>
    public enum DayState
    {
        MORNING,
        LATEMORNING,
        AFTERNOON,
        EVENING,
        NIGHT,
        MIDNIGHT,
        /// <summary>
        /// Numeric order does not follow time of day: EVENING_2 is 6, which comes after MIDNIGHT at
        /// 5.
        /// </summary>
        EVENING_2,
        EVENING_3,
        NIGHT_2,
        NIGHT_3,
        /// <summary>
        /// NONE is 10, so an unset field reads as MORNING, not NONE.
        /// </summary>
        NONE
    }

    public enum WeatherState
    {
        NORMAL,
        RAIN,
        FOGGY,
        BLIZZARD,
        DRY
    }
}
