/*
 * Map pin for a quest target. It shows an icon by quest type and uses the quest name as its info
 * text, or MapMarker's localized location name when that name is empty.
 */
using UnityEngine;

//Pin of a quest target (named after the quest id or the trigger position)
public class QuestMarker : MapMarker
{
    [SerializeField] private GameObject mainQuestIcon;
    [SerializeField] private GameObject sideQuestIcon;
    [SerializeField] private GameObject forbidQuestIcon;

    private string questName = "";

    public void SetQuestMarker(QuestEnum.QuestType _questType, string _questName)
    {
        gameObject.SetActive(true);

        // MAIN, NPC and BOARD share the main icon; a type outside these five shows no icon.
        mainQuestIcon.SetActive(_questType == QuestEnum.QuestType.MAIN || _questType == QuestEnum.QuestType.NPC || _questType == QuestEnum.QuestType.BOARD);
        sideQuestIcon.SetActive(_questType == QuestEnum.QuestType.SIDE);
        forbidQuestIcon.SetActive(_questType == QuestEnum.QuestType.FORBID);

        questName = _questName;
        RefreshMarkerInfo();
    }

    public override void RefreshMarkerInfo()
    {
        // Without a quest name, the info falls back to the localized name of the GameObject.
        if (questName == "")
        {
            base.RefreshMarkerInfo();
            return;
        }
        markerInfo = questName;
    }
}
