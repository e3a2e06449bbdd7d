/*
 * Links a potion ID and a quest ID, both stored as strings. Each enum property parses its string,
 * returns NONE when it doesn't match, and its setter writes the enum name back.
 */
using System;
using UnityEngine;

/// <summary>
/// Scriptable object untuk research.
/// </summary>
[Serializable]
[CreateAssetMenu(fileName = "New Research Data", menuName = "Chemist/Research/ResearchData")]
public class ResearchDataSO : ScriptableObject
{
    [HideInInspector]
    public string potionID;
    [HideInInspector]
    public string questID;

    public PotionEnum.PotionID GetPotionID
    {
        get
        {
            PotionEnum.PotionID id;
            if (!Enum.TryParse<PotionEnum.PotionID>(potionID, out id))
            {
                return PotionEnum.PotionID.NONE;
            }
            return id;
        }
        set { potionID = value.ToString(); }
    }

    public ChemistQuestEnum.ChemistQuestID GetQuestID
    {
        get
        {
            ChemistQuestEnum.ChemistQuestID id;
            if (!Enum.TryParse<ChemistQuestEnum.ChemistQuestID>(questID, out id))
            {
                return ChemistQuestEnum.ChemistQuestID.NONE;
            }
            return id;
        }
        set { questID = value.ToString(); }
    }
}
