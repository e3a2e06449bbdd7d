/*
 * Interface in ChemistBattleAI for types that report a single float through GetRange.
 */
namespace ChemistBattleAI
{
    public interface IConditionRadiusStraight
    {
        float GetRange();
    }
}
