/*
 * Declares quest states and quest types, both numbered implicitly from zero.
 */
namespace QuestEnum
{
    public enum QuestState
    {
        AVAILABLE,
        TAKEN,
        FULFILL,
        COMPLETE,
        PENDING
    }

    public enum QuestType
    {
        NPC,
        BOARD,
        MAIN,
        SIDE,
        FORBID,
    }
}
