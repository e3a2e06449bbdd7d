/*
 * Editor-created asset that pairs one difficulty level with the list of dodge patterns stored for
 * it.
 */
using DifficultyEnum;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "DODGE_PATTERN_DATA", menuName = "Chemist/MiniGame/Dodge Pattern SO")]
public class DodgePatternSO : ScriptableObject
{
    public DifficultyLevel difficulty;
    public List<DodgePatternData> patternList;
}
