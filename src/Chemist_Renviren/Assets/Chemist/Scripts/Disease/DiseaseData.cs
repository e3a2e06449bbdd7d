/*
 * Keeps one NPC's disease record, made of symptom points and current against target SP. Each
 * symptom point is tied to a body part and holds a sick or cured state. Diagnosing and curing
 * change the state of matching symptom entries, and the getters summarise the list for display,
 * reward gold and completion checks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DiseaseData : NPCDiseaseData
{
    #region DEFFINE
    public NPCEnum.NpcID npcID;
    public int currentSP = 0;
    public int targetSP = 0;
    //INDICATE IF NPC HAVE DEFINITED A DISEASE OR NOT
    public DiseaseEnum.DiseaseState diseaseState = DiseaseEnum.DiseaseState.DIAGNOSE_NEEDED;
    /// <summary>
    /// Queries walk this list in order, so in GetBodyPartHealthState the first entry for a body
    /// part wins.
    /// </summary>
    public List<SymptomPointData> symptomDataList;

    public DiseasePattern pattern;

    public DiseaseData()
    {
        diseaseState = DiseaseEnum.DiseaseState.DIAGNOSE_NEEDED;
        symptomDataList = new List<SymptomPointData>();
        pattern = new DiseasePattern();
    }

    /// <summary>
    /// Marks every entry equal to the argument as CURE; an argument that is not in the list changes
    /// nothing.
    /// </summary>
    public void CureSymptomPoint(SymptomPointData _symptomPointData)
    {
        for (int i = 0; i < symptomDataList.Count; i++)
        {
            if (symptomDataList[i] == _symptomPointData)
            {
                symptomDataList[i].symptomState = DiseaseEnum.SymptomState.CURE;
            }
        }
    }

    /// <summary>
    /// Sums each symptom's gold from the symptom database. A lookup that throws adds 0 and the loop
    /// continues, so symptoms worth 10 and 15 plus one failing lookup give 25.
    /// </summary>
    public int GetGold()
    {
        int gold = 0;
        foreach (var data in symptomDataList)
        {
            try
            {
                SymptomDataSO symptomDataSO = DiseaseDataManager.GET_SYMPTOM_DATA_BY_ID(data.symptomID);
                gold = gold + symptomDataSO.gold;
            }
            catch (Exception)
            {
            }
        }
        return gold;
    }

    public void DiagnoseSymptomPoint(SymptomPointData _symptomPointData)
    {
        for (int i = 0; i < symptomDataList.Count; i++)
        {
            if (symptomDataList[i] == _symptomPointData)
            {
                symptomDataList[i].symptomState = DiseaseEnum.SymptomState.SICK;
            }
        }
    }

    /// <summary>
    /// Returns the state of the first entry on that body part, or NONE when no symptom is on it.
    /// </summary>
    public DiseaseEnum.SymptomState GetBodyPartHealthState(DiseaseEnum.BodyPartID _bodyPart)
    {
        for (int i = 0; i < symptomDataList.Count; i++)
        {
            if (symptomDataList[i].bodyPartID == _bodyPart)
            {
                return symptomDataList[i].symptomState;
            }
        }
        return DiseaseEnum.SymptomState.NONE;
    }

    /// <summary>
    /// Copies field values, but afterwards both instances hold the same symptomDataList object, so
    /// a change made through either shows in both.
    /// </summary>
    public void Clone(DiseaseData data)
    {
        npcID = data.npcID;
        diseaseState = data.diseaseState;
        symptomDataList = data.symptomDataList;
        pattern = data.pattern;
        currentSP = data.currentSP;
        targetSP = data.targetSP;
    }

    public List<DiseaseEnum.BodyPartID> GetBodyPartList
    {
        get
        {
            List<DiseaseEnum.BodyPartID> bodyPartIDs = new List<DiseaseEnum.BodyPartID>();   
            for (int i = 0; i < symptomDataList.Count; i++)
            {
                bodyPartIDs.Add(symptomDataList[i].bodyPartID);
            }
            return bodyPartIDs;
        }
    }
    public List<ChemistSymptomEnum.SymptomID> GetSymptomList
    {
        get
        {
            List<ChemistSymptomEnum.SymptomID> _symptomIDList = new List<ChemistSymptomEnum.SymptomID>();
            for (int i = 0; i < symptomDataList.Count; i++)
            {
                _symptomIDList.Add(symptomDataList[i].symptomID);
            }
            return _symptomIDList;
        }
    }

    public List<string> GetDiseaseComplain
    {
        get
        {
            List<string> strList = new List<string>();
            for (int i = 0; i < symptomDataList.Count; i++)
            {
                strList.Add(symptomDataList[i].GetComplaintText);
            }
            return strList;
        }
    }

    /// <summary>
    /// True when no symptom is left uncured, so an empty list counts as cured.
    /// </summary>
    public bool isCure
    {
        get
        {
            int count = 0;

            for (int i = 0; i < symptomDataList.Count; i++)
            {
                if (symptomDataList[i].symptomState != DiseaseEnum.SymptomState.CURE)
                {
                    count++;
                }
            }
            return count <= 0;
        }
    }

    /// <summary>
    /// Float ratio, e.g. 30 of 60 gives 0.5. A targetSP of 0 gives infinity or NaN rather than an
    /// exception.
    /// </summary>
    public float GetSPPercentage
    {
        get
        {
            return (float)currentSP / (float)targetSP;
        }
    }
    #endregion
}
