/*
 * Holds quest-board item entries and returns the one matching a field, collect type and
 * difficulty; only material collection is searched, so any other collect type yields null.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using System.Collections.Generic;
using UnityEngine;

public class QuestBoardItemBank
{
    private List<QuestBoardItemData> questItemDataList = new List<QuestBoardItemData>();

    /// <summary>
    /// Appends every given entry without clearing, so a second call leaves duplicates in the list.
    /// </summary>
    public void INIT(List<QuestBoardItemData> _temp)
    {
        for (int i = 0; i < _temp.Count; i++)
        {
            questItemDataList.Add(_temp[i]);
        }
    }

    public QuestBoardItemData GetItemData(GlobalEnum.FieldID _fieldID, QuestEnum.QuestCollectType _collectType, DifficultyEnum.DifficultyLevel _difficulty)
    {
        QuestBoardItemData _data = null;
        switch (_collectType)
        {
            case QuestEnum.QuestCollectType.MATERIAL:
                // Find returns the first matching entry, or null when none matches.
                _data = questItemDataList.Find(x => x.fieldID == _fieldID 
                && x.questCollectType == _collectType 
                && x.questDifficulty == _difficulty);
                break;
            default:
                break;
        }

        return _data;
    }
}
