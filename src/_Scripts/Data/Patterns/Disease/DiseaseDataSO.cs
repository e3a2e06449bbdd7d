/*
 * Serializable containers for disease patterns: each pattern is a list of symptom difficulties,
 * and a pattern list tags a set of patterns with an upgrade level.
 */
using System.Collections.Generic;
using UnityEngine;

public class DiseaseDataSO
{
}
[System.Serializable]
public class DiseasePattern
{
    public List<DiseaseEnum.SymptomDifficulty> symptomDifficulty;
}

[System.Serializable]
public class DiseasePatternList
{
    public int upgradeLevel;
    public List<DiseasePattern> pattern;
    
    public DiseasePatternList()
    {
        upgradeLevel = 0;
        pattern = new List<DiseasePattern>();
    }

    /// <summary>
    /// Copies the level and builds a new list, but the DiseasePattern entries are the same objects
    /// as in d, so Clear here leaves d's list intact.
    /// </summary>
    public void Clone(DiseasePatternList d)
    {
        upgradeLevel = d.upgradeLevel;

        pattern = new List<DiseasePattern>();
        for(int i=0;i<d.pattern.Count;i++)
        {
            pattern.Add(d.pattern[i]);
        }
    }

    public void Clear()
    {
        upgradeLevel = 0;
        pattern.Clear();
    }

}
