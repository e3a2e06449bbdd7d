/*
 * Journal list button subclass that adds a CheckQuestState method taking a quest state.
 */
using UnityEngine;

public class QuestBoardListButton : JournalListButton
{
    public void CheckQuestState(QuestEnum.QuestState _questState)
    {
    }
}
