/*
 * Builds the quest board's button column. RefreshJournalLayout sets the row count to the number of
 * board quests and labels each button with its quest name and list index. It then hands the same
 * quest list to the info panel. RefreshQuestState(int) redraws the info panel for one quest.
 */
using Cynobex.SpritedowAnimator;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class QuestBoardLayout : JournalLayout
{
    private QuestBoardInfo questBoardInfo;

    public override void RefreshJournalLayout()
    {
        base.RefreshJournalLayout();
        // Old buttons are cleared before row is reset, so the new quest count drives
        // CreateButtons.
        ClearButtons();
        List<QuestData> questList =  QuestDataManager.GET_QUEST_BOARD;

        row = questList.Count;

        CreateButtons();
       
        for (var i=0;i<row;i++)
        {
            QuestListButton listBtn = (QuestListButton)GetButtonByPosition(0, i);

            QuestData data = questList[i];
            
            listBtn.buttonTxt.text = data.GetQuestName;
            // listID is the index into the quest list. QuestBoardInfo later uses it to find the
            // quest.
            listBtn.listID = i;
            listBtn.AssignButtonListPosition();
        }
        
        // The info panel is looked up on first use and then cached.
        if (questBoardInfo == null)
        {
            questBoardInfo = (QuestBoardInfo)GetJournalInfo;
        }

        questBoardInfo.Init();

        questBoardInfo.RefreshQuestInfo(questList);

        RefreshQuestState();
    }

    public void RefreshQuestState()
    {
        for (var i = 0; i < row; i++)
        {         
            QuestListButton listBtn = (QuestListButton)GetButtonByPosition(0, i);
            QuestData data = questBoardInfo.GetQuestBoardData(i);
        }
    }

    public void RefreshQuestState(int _id)
    {
        questBoardInfo.Set(_id);
    }
}
