/// <summary>
/// Two save targets, game or settings; SAVE_GAME is 0, SAVE_SETTING is 1.
/// </summary>
public enum SteamSaveSystemManagerState
{
    SAVE_GAME,
    SAVE_SETTING
}
