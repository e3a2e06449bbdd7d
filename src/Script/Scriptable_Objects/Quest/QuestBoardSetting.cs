using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds plain values only. The code that uses them decides how minAmount, maxAmount and each
/// reputationMultiplier entry are applied.
/// </summary>
[CreateAssetMenu(fileName = "Quest Board Setting", menuName = "Chemist/Quest/Quest Board Setting")]
public class QuestBoardSetting : ScriptableObject
{
    /// <summary>
    /// Jumlah minimal quest per hari.
    /// </summary>
    public int minAmount;

    /// <summary>
    /// Jumlah maksimum quest per hari.
    /// </summary>
    public int maxAmount;

    /// <summary>
    /// Hari untuk generate quest.
    /// </summary>
    public TimeEnum.DayID questGenerateDay;


    /// <summary>
    /// multiplier reward jika reputasi game tinggi.
    /// </summary>
    public List<float> reputationMultiplier;

    /// <summary>
    /// Paramater untuk test daily quest.
    /// </summary>
    public bool testDailyQuest;

    /// <summary>
    /// Paramater khusus untuk test quest board.
    /// </summary>
    public bool testQuestBoard;
}
