using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

/// <summary>
/// Quest board monster data, digunakan untuk load data monster ke quest yang di generate.
/// </summary>
[System.Serializable]
[CreateAssetMenu(fileName = "QuestBoardMonster", menuName = "Chemist/Quest/Monster")] 
public class QuestBoardMonsterData : SerializedScriptableObject
{
    /// <summary>
    /// Derives from Odin's SerializedScriptableObject, so fields Unity cannot serialize are saved
    /// by Odin.
    /// </summary>
    public GlobalEnum.FieldID fieldID;
    public DifficultyEnum.DifficultyLevel questDifficulty;
    public List<EnemyIDStacking> enemyIDList;
}
