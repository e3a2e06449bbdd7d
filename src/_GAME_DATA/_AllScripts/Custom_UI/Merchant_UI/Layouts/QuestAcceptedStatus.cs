/// <summary>
/// Serializable record of an accepted quest, its potion and its completion flag.
/// </summary>
[System.Serializable]
public class QuestAcceptedStatus
{
    public ChemistQuestEnum.ChemistQuestID questID;
    public PotionEnum.PotionID potionID;
    public bool isCompleted;
}
