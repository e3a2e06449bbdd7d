/*
 * Info panel for the quest board. RefreshQuestInfo stores the list of board quests, and Set and
 * GetQuestBoardData index into that list. The list must be supplied before either of them is used.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestBoardInfo : JournalInfo
{
    private List<QuestData> activeQuestDataList;
    [SerializeField] private QuestBoardRecord questBoardRecord;

    public void RefreshQuestInfo(List<QuestData> _questDataList)
    {
        activeQuestDataList = _questDataList;
    }

    /// <summary>
    /// _newContent is ignored. _id must be a valid index into the stored list.
    /// </summary>
    public override void Set(int _id, bool _newContent = false)
    {
        questBoardRecord.SetQuestRecord(activeQuestDataList[_id]);
    }

    public QuestData GetQuestBoardData(int _id)
    {
        return activeQuestDataList[_id];
    }
}
