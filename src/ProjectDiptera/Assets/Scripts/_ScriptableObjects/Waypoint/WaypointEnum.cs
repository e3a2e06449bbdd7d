namespace WaypointEnum
{
    /// <summary>
    /// An unset field reads as IDLE. Append new types at the end to keep stored numbers.
    /// </summary>
    public enum WaypointType
    {
        IDLE, //Idle in a certain area without any following movement. Can have an animation to control.
        MOVE, //Will move to where it is, ignore visual obstacle. Can have an animation to control. Apply walk animation unless otherwise determined by Animation class
        PATROL, //Similar to move, but will continuously move back and forth
        FADE_IN, //Can have an animation to control, usually is a defined time used to show some character at certain location.
        FADE_OUT, //Can have an animation to control, usually is a defined time used to remove some character at certain location.
        INTERACT_WITH_OBJECT, //Activate an objevt, can be anything with a rigidbody
        SIT, //Sit at an object, usually unlocks end of time loop
        SLEEP, //Sleep at an object, usually unlocks start of time loop
        RUN, //Will go to where it is, ignore visual obstacle
        WORK,
        BATH, //Usually stop to do bath animation. Used for waypoint with bath tub
        NAP, //Usually stop to do nap animation. Used for waypoint with normal bed
        REVERSE, //Use this waypoint to turn the movement back to before
        WAIT_SEAT,
        OPEN_THE_DOOR,
        CLOSE_THE_DOOR
    }

    /// <summary>
    /// Shares member names with WaypointType but not their numbers: SIT is 1 here and 6 there.
    /// Casting between the two enums maps the wrong members.
    /// </summary>
    public enum WorkType
    { 
        IDLE,
        SIT,
        SIT_ANIM,
        ANIM,
    }
}
