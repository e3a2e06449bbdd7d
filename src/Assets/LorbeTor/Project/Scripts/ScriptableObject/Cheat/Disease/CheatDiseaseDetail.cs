/*
 * Holds symptom IDs. The constructor copies the given list into a new one, so later edits to the
 * caller's list do not reach it.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CheatDiseaseDetail
{
    public List<ChemistSymptomEnum.SymptomID> list;

    public CheatDiseaseDetail(List<ChemistSymptomEnum.SymptomID> _list)
    {
        list = new List<ChemistSymptomEnum.SymptomID>();
        foreach (var item in _list)
        {
            list.Add(item);
        }
    }
}
