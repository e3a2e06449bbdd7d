/*
 * Empty marker interface in ChemistBattleAI that declares no members.
 */
namespace ChemistBattleAI
{
    public interface IActionTowardToPlayer
    {
    }
}
