using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

/// <summary>
/// Quest board item data, digunakan untuk load data item ke quest yang di generate.
/// </summary>
[System.Serializable]
[CreateAssetMenu(fileName = "QuestBoardItem", menuName = "Chemist/Quest/Item")]
public class QuestBoardItemData : SerializedScriptableObject
{
    /// <summary>
    /// Derives from Odin's SerializedScriptableObject, so fields Unity cannot serialize are saved
    /// by Odin.
    /// </summary>
    public GlobalEnum.FieldID fieldID;
    public DifficultyEnum.DifficultyLevel questDifficulty;
    public QuestEnum.QuestCollectType questCollectType;
    public List<ItemIDStacking> itemIDList;
}
