/// <summary>
/// An NPC subtype that adds nothing to NPC behavior.
/// </summary>
public class Moira : NPC
{
}
