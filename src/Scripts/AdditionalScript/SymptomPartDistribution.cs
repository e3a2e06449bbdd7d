/*
 * An asset that maps each symptom to the body parts it may appear on. GetPossibleBodyPart picks
 * one of those parts at random, leaving out any part already in the filter list. It returns NULL
 * when the symptom has no entry or when every part is filtered out.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Data/Symptom Part Distribution", fileName = "SymptomPartDistribution")]
public class SymptomPartDistribution : ScriptableObject
{
    [System.Serializable]
    public class SymptomPart
    {
        public ChemistSymptomEnum.SymptomID symptomID;
        public List<DiseaseEnum.BodyPartID> bodyPartList;
    }

    public List<SymptomPart> symptomPartList;

    public DiseaseEnum.BodyPartID GetPossibleBodyPart(ChemistSymptomEnum.SymptomID _symptomID, List<DiseaseEnum.BodyPartID> _filterBodyPart)
    {
        // Find returns the first entry for the symptom, so any later duplicate entries are
        // ignored.
        SymptomPart symptomPart = symptomPartList.Find(x => x.symptomID == _symptomID);
        if (symptomPart == null)
            return DiseaseEnum.BodyPartID.NULL;

        List<DiseaseEnum.BodyPartID> possibleList = symptomPart.bodyPartList.FindAll(x => !_filterBodyPart.Contains(x));
        if (possibleList.Count == 0)
            return DiseaseEnum.BodyPartID.NULL;

        // With int arguments Random.Range excludes the maximum, so 3 candidates yield index 0, 1
        // or 2.
        return possibleList[Random.Range(0, possibleList.Count)];
    }
}
