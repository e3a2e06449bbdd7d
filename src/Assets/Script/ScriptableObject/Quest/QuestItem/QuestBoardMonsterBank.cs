/*
 * Stores quest-board monster entries that INIT appends, and returns every entry for a given field
 * and difficulty.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestBoardMonsterBank 
{
    private List<QuestBoardMonsterData> questMonsterDataList = new List<QuestBoardMonsterData>();

    public void INIT(List<QuestBoardMonsterData> _temp)
    {
        for (int i = 0; i < _temp.Count; i++)
        {
            questMonsterDataList.Add(_temp[i]);
        }
    }

    public List<QuestBoardMonsterData> GetMonsterDataList(GlobalEnum.FieldID _fieldID, DifficultyEnum.DifficultyLevel _difficulty)
    {
        // FindAll builds a new list, which is empty when nothing matches.
        return questMonsterDataList.FindAll(_data => _data.fieldID == _fieldID && _data.questDifficulty == _difficulty);
    }
}
