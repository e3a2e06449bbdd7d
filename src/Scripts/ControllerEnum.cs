/*
 * Enums for the active control context, the input device and on-screen legend entries; all are
 * numbered implicitly from zero in declaration order, so appending a member keeps stored numbers
 * stable while inserting one shifts them.
 */
namespace ControllerEnum
{
    /// <summary>
    /// Top-level contexts, minigames, editors and part-time job modes share one sequence; for
    /// example, DIAGNOSE is 5 and PART_TIME_SEQUENCE is 27.
    /// </summary>
    public enum ControlType
    {
        TITLE,
        GAME,
        CUTSCENE,
        EVENT,

        UI,

        //Minigame
        DIAGNOSE,
        FISHING,
        HIGHANDLOW,
        FINDPAIR,
        COINGUESS,
        DICEGUESS,
        SLOTMACHINE,
        AIRHOCKEY,
        MOLEWHACK,

        //EXCALIBUR DLC GAME
        COLOR_SWITCH,
        MAZE_DUNGEON,

        DIAGNOSE_RHYTHM,
        DIAGNOSE_SEQUENCE,
        DIAGNOSE_TIMING,
        DIAGNOSE_MEMORY,
        DIAGNOSE_DODGE,

        //EDITOR
        ROOM_EDITOR,
        OBSTACLE,

        //ARCADE MENU
        ARCADEMENU,

        //PART TIME JOB
        PART_TIME_MASH, //mash
        PART_TIME_SEPARATE, //combo
        PART_TIME_TIMING, //timing, brake
        PART_TIME_SEQUENCE, //sequence, match

    }

    public enum ControllerDevice
    {
        /// <summary>
        /// This is the first member, so an unset ControllerDevice defaults to GAME_PAD.
        /// </summary>
        GAME_PAD,
        KEYBOARD,
    }

    public enum LegendID
    {
        SILANG,
        BULAT,
        PETAK,
        SEGITIGA,
        R1,
        L1,
        R2,
        L2,
        BUTTON_START,
        BUTTON_SELECT,
        SELECT,
        BACK,
        DELETE,
        RANDOM,
        CHANGE_PAGE,
        PLACE,
        CANCEL,
        MOVE,
        BUY,
        SET_QTY,
        UPGRADE,
        COOK,
        CONFIRM,
        CHANGE_SETTING,
        EAT,
        READ,
        /// <summary>
        /// R3 is 26 and sits among the action entries rather than beside R1 to L2, which are 4 to
        /// 7.
        /// </summary>
        R3,
        PLAYER_INTERACTION,
        YES,
        NO,
        OK,
        UP,
        DOWN,
        LEFT,
        RIGHT,
        PIN_QUEST,
        TELEPORT,
        FEED,
        QUEST_NAVIGATION,
        RECIPE,
        EDIT,
        PULL,
        THROW,
        ROLL,
        ARROW_UP,
        ARROW_DOWN,
        ARROW_LEFT,
        ARROW_RIGHT,

        REPAIR,
        ENTER_BUTTON,
        ESC_BUTTON,
        PLAY,
    }
}
