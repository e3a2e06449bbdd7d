/*
 * Enums for body parts, symptom and disease progress, complaint kinds and diagnosis scores, all
 * numbered implicitly from zero except the BodyPartID NULL member.
 */
using UnityEngine;

namespace DiseaseEnum
{
    public enum BodyPartID
    {
        L_EYE,
        R_EYE,
        MOUTH,
        NECK,
        HEART,
        LUNG,
        LIVER,
        INTESTINE,
        KIDNEY,

        L_SHOULDER,
        R_SHOULDER,
        L_UPPERARM,
        R_UPPERARM,
        L_LOWERARM,
        R_LOWERARM,
        L_PALM,
        R_PALM,
        L_THIGH,
        R_THIGH,
        L_KNEE,
        R_KNEE,
        L_ANKLE,
        R_ANKLE,
        L_FOOT,
        R_FOOT,
        /// <summary>
        /// The named parts run contiguously from 0 (L_EYE) to 24 (R_FOOT), and NULL is set to 1000
        /// so it stays outside that range even if parts are appended.
        /// </summary>
        NULL = 1000,
    }

    public enum SymptomState
    {
        NONE,
        UNKNOWN,
        SICK,
        DIAGNOSE,
        CURE,
    }

    public enum SymptomDifficulty
    {
        A,
        B,
        C,
        D,
        SPECIAL,
    }

    public enum ComplaintType
    {
        COMPLAINT_A,
        COMPLAINT_B,
        COMPLAINT_C,
    }

    public enum DiseaseState
    {
        NONE,
        DIAGNOSE_NEEDED,
        MEDICINE_NEEDED,
        MEDICINE_CONSUMED,
    }

    public enum DiagnoseScore
    {
        /// <summary>
        /// FAIL is 0, so an unset DiagnoseScore reads as a failure.
        /// </summary>
        FAIL,
        SUCCESS,
        GREAT_SUCCESS,
    }
}
