/*
 * Lists four audio channels, with MASTER as 0.
 */
namespace SettingsEnum
{
    public enum AudioSettingsType
    {
        MASTER,
        MUSIC,
        AMBIENCE,
        SFX
    }
}
