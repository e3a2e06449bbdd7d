/// <summary>
/// Declares a UI type that adds no members to ChemistCustomUI.
/// </summary>
public class CheatUI : ChemistCustomUI
{
}
