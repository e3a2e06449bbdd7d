/*
 * Interface in ChemistBattleAI for types that report a single float through GetDistance.
 */
namespace ChemistBattleAI
{
    public interface IConditionRadiusCircle
    {
        float GetDistance();
    }
}
