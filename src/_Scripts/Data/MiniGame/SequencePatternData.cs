/*
 * Editor-created asset holding an ordered list of minigame input IDs together with an integer
 * difficulty level.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Sequence Pattern Data", menuName = "Chemist/MiniGame/Sequence Data SO")]
public class SequencePatternSO : ScriptableObject
{
    public List<MiniGameEnum.MiniGameInputID> PATTERN_LIST;
    public int DIFFICULTY_LEVEL;
}
