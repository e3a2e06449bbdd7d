/*
 * Editor-created asset holding one difficulty level and the rhythm patterns stored for it, with no
 * behaviour of its own.
 */
using DifficultyEnum;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "RHYTHM_PATTERN_DATA", menuName = "Chemist/MiniGame/Rhythm Pattern SO")]
public class RhythmPatternSO : ScriptableObject
{
    public DifficultyEnum.DifficultyLevel difficulty;
    public List<RhythmPatternData> patternList;
}
