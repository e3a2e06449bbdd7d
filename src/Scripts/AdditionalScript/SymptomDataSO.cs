/*
 * Symptom definition asset whose potion, symptom and difficulty ids are stored as strings. Enum
 * properties expose them: each parses the text on read and writes the uppercased enum name on
 * assignment.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;

[Serializable]
public class SymptomDataSO : ScriptableObject
{
    [HideInInspector]
    public string symptomID;
    public int gold;

    [HideInInspector]
    public string potionID;
    public MiniGameEnum.MiniGameID miniGameID;

    public DiseaseEnum.ComplaintType complaintType;
    [HideInInspector]
    public string symptomDifficulty;

    [Space]
    public List<string> symptomComplaint;

    /// <summary>
    /// Getters
    /// </summary>
    public PotionEnum.PotionID GetPotionID
    {
        get
        {
            PotionEnum.PotionID result;
            // Text that does not parse as a PotionID yields NONE rather than throwing.
            return System.Enum.TryParse<PotionEnum.PotionID>(potionID, out result) ? result : PotionEnum.PotionID.NONE;
        }
        set
        {
            potionID = value.ToString().ToUpper();
        }
    }

    public ChemistSymptomEnum.SymptomID GetSymptomID
    {
        get
        {
            ChemistSymptomEnum.SymptomID result;
            return System.Enum.TryParse<ChemistSymptomEnum.SymptomID>(symptomID, out result) ? result : ChemistSymptomEnum.SymptomID.NONE;
        }
        set
        {
            symptomID = value.ToString().ToUpper();
        }
    }

    public DiseaseEnum.SymptomDifficulty GetSymptomDifficulty
    {
        get
        {
            DiseaseEnum.SymptomDifficulty result;
            // Unlike the other two getters, a failed parse here falls back to difficulty A, not to
            // a NONE value.
            return Enum.TryParse(symptomDifficulty, out result) ? result : DiseaseEnum.SymptomDifficulty.A;
        }
        set
        {
            symptomDifficulty = value.ToString().ToUpper();
        }
    }

    public string GetSymptomNameLocalize
    {
        get
        {
            // The localization key is built from the raw symptomID text, so a stored id X looks up
            // Symptom/X.
            return FungsiJagat.GetLocalizeText("Symptom/" + symptomID);
        }
    }
}
