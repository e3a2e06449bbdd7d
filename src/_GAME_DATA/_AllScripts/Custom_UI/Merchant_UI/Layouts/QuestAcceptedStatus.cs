[System.Serializable]
public class QuestAcceptedStatus
{
    public QuestEnum.QuestID questID;
    public PotionEnum.PotionID potionID;
    public bool isCompleted;
}
