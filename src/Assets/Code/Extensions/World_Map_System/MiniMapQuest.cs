/*
 * Quest marker with main, side and forbid icon children and an optional AREA child. Awake looks up
 * these children by name, so the three icon children must exist, and the area starts hidden.
 * SetQuestIcon turns the marker on and shows the icon for the quest type; MAIN and NPC share the
 * main icon, and other types show no icon. isTarget toggles the area, and isNearby records whether
 * the player is in range. The starting NONE state reads as not nearby, so MiniMap treats a
 * marker's first approach as new.
 */
using UnityEngine;

public class MiniMapQuest : MiniMapMarker
{
    private enum QuestMarkerState
    {
        NONE,
        OUT_OF_RANGE,
        IN_RANGE
    }

    private QuestMarkerState questMarkerState;
    private GameObject mainQuestIcon;
    private GameObject sideQuestIcon;
    private GameObject forbidQuestIcon;
    private GameObject questArea;

	private void Awake()
	{
        mainQuestIcon = transform.Find("MAIN_QUEST").gameObject;
        sideQuestIcon = transform.Find("SIDE_QUEST").gameObject;
        forbidQuestIcon = transform.Find("FORBID_QUEST").gameObject;
        Transform _qa = transform.Find("AREA");
        if(_qa != null)
        {
            questArea = _qa.gameObject;
            questArea.SetActive(false);
		}
	}

	public void SetQuestIcon(QuestEnum.QuestType _questType)
    {
        active = true;
        mainQuestIcon.SetActive(_questType == QuestEnum.QuestType.MAIN || _questType == QuestEnum.QuestType.NPC);
        sideQuestIcon.SetActive(_questType == QuestEnum.QuestType.SIDE);
		forbidQuestIcon.SetActive(_questType == QuestEnum.QuestType.FORBID);
	}

	public bool isTarget
	{
		set
		{
          if(questArea != null)   questArea.SetActive(value);
		}
	}

    public bool isNearby
    {
        set
        {
            if(value)
                questMarkerState = QuestMarkerState.IN_RANGE;
            else
				questMarkerState = QuestMarkerState.OUT_OF_RANGE;
        }

        get
        {
            return questMarkerState == QuestMarkerState.IN_RANGE;
		}
    }
}
