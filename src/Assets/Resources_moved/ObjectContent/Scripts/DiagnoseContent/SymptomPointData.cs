/*
 * A serializable record of one symptom: body part, symptom, curing potion, mini-game, difficulty,
 * state and whether its complaint is hidden. The constructor starts every symptom hidden and puts
 * it in DIAGNOSE or SICK according to _diagnoseNeeded. The score and text getters look their data
 * up through DiseaseDataManager.
 */
using UnityEngine;

[System.Serializable]
public class SymptomPointData 
{
    public bool isHidden;
    public DiseaseEnum.BodyPartID bodyPartID;
    public ChemistSymptomEnum.SymptomID symptomID;
    public PotionEnum.PotionID potionID;
    public DiseaseEnum.SymptomState symptomState;
    public MiniGameEnum.MiniGameID miniGameID;
    public DiseaseEnum.SymptomDifficulty symptomDifficulty;
    
    public SymptomPointData(DiseaseEnum.BodyPartID _bodyPartID, ChemistSymptomEnum.SymptomID _symptomID, PotionEnum.PotionID _potionID, MiniGameEnum.MiniGameID _miniGameID = MiniGameEnum.MiniGameID.NONE, DiseaseEnum.SymptomDifficulty _diff = DiseaseEnum.SymptomDifficulty.A, bool _diagnoseNeeded = false) {
        bodyPartID = _bodyPartID;
        symptomID = _symptomID;
        potionID = _potionID;
        miniGameID = _miniGameID;
        symptomDifficulty = _diff;
        isHidden = true;
        symptomState = _diagnoseNeeded ? DiseaseEnum.SymptomState.DIAGNOSE : DiseaseEnum.SymptomState.SICK;
    }
    
    /// <summary>
    /// The base points come from the difficulty of the symptom data that DiseaseDataManager holds
    /// for symptomID, not from the local symptomDifficulty field: A 10, B 15, C 20, D 25. Ten more
    /// points are added while the symptom is still undiagnosed. For example, difficulty C in
    /// DIAGNOSE gives 30; any other difficulty gives 0 base points.
    /// </summary>
    public int GetSymptomDifficulty {
        get {
            int _p = 0;
            switch (DiseaseDataManager.GET_SYMPTOM_DATA_BY_ID(symptomID).GetSymptomDifficulty) {
                case DiseaseEnum.SymptomDifficulty.A:
                    _p += 10;
                    break;
                case DiseaseEnum.SymptomDifficulty.B:
                    _p += 15;
                    break;
                case DiseaseEnum.SymptomDifficulty.C:
                    _p += 20;
                    break;
                case DiseaseEnum.SymptomDifficulty.D:
                    _p += 25;
                    break;
            }
            if (symptomState == DiseaseEnum.SymptomState.DIAGNOSE) {
                _p += 10;
            }
            return _p;
        }
    }
    
    public string GetSymptomInfoText {
        get {
            // The info text is built first even when a later branch replaces it.
            string _text = GetInfoText;
            
            if (symptomState == DiseaseEnum.SymptomState.DIAGNOSE) {
                _text = "???????";
            }
            else if (symptomState == DiseaseEnum.SymptomState.CURE) {
                _text = GetHealingText;
            }
            
            return _text;
        }
    }
    /// <summary>
    /// isHidden is passed through so the wording can change with it; the complaint type is always
    /// COMPLAINT_A.
    /// </summary>
    public string GetComplaintText => DiseaseDataManager.GENERATE_SYMPTOM_COMPLAINT_TEXT(bodyPartID, symptomID, isHidden, DiseaseEnum.ComplaintType.COMPLAINT_A);
    
    public string GetHealingText => DiseaseDataManager.GENERATE_SYMPTOM_HEAL_TEXT;
    public string GetInfoText => DiseaseDataManager.GENERATE_SYMPTOM_INFO_TEXT(bodyPartID, symptomID);
}
