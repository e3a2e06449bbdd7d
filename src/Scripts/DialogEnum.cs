/*
 * Dialog enums for localization category, emotion, typing speed and dialog type.
 */
namespace DialogEnum
{
    public enum LocalizationCategory
    {
        NPC,
        QUEST,
        GROUP,
    }

    public enum DialogEmotion
    {
        /// <summary>
        /// Numbering starts at 1, so an unset DialogEmotion is 0, which matches no member.
        /// </summary>
        NORMAL = 1,
        MAD,
        SAD,
    }

    public enum TypingSpeed
    {
        SLOW,
        NORMAL,
        FAST,
    }

    public enum DialogType
    {
        NORMAL,
        QUEST,
    }
}
