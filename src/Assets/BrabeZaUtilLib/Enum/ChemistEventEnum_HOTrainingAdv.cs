/*
 * Declares the kinds of action an event step can be and camera-type operations, which also include
 * sound, UI, fades and props.
 */
namespace ChemistEventEnum
{
    public enum ChemistEventActionType
    {
        START = 0,
        MOVE=1,
        DIALOG=2,
        EMOTICON=3,
        INTERACT_OBJECT=4,
        CAMERA=5,
        FORCED_ANIM=6,
        STOP_FORCED_ANIM=7,
        SIMULTANT=8,
        SCRIPT=9,
        NONE=10
    }

    /// <summary>
    /// Values follow declaration order from zero, so inserting or reordering members shifts every
    /// later number.
    /// </summary>
    public enum ChemistEventCameraType
    {
        CAMERA_TO_POSITION,
        CAMERA_MOVE,
        CAMERA_TRACK_NPC,
        CAMERA_TRACK_OBJ,
        CAMERA_DIALOG,
        CAMERA_TRANSITION_FADE_IN,
        CAMERA_UI,
        CAMERA_BGM,
        CAMERA_SFX,
        CAMERA_TRANSITION_FADE_OUT,
        CAMERA_FX_EMOTICON,
        CAMERA_SNAPSHOT,
        CAMERA_SPAWN_PROPS,
        CAMERA_DELETE_PROPS
    }
}
