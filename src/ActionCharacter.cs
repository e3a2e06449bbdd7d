/// <summary>
/// Enum with two values, NPC and PLAYER.
/// </summary>
public enum ActionCharacter
{
    NPC,
    PLAYER
}
