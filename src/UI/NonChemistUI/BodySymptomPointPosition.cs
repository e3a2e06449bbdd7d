/*
 * At Awake, collects every SymptomPointPosition under the container, including inactive ones. It
 * then looks one up by body part: the first match in hierarchy order wins, and null is returned
 * when none matches. Lookups need Awake to have run first.
 */
using UnityEngine;

public class BodySymptomPointPosition : MonoBehaviour
{
    SymptomPointPosition[] symptomPointPositionAr;

    [SerializeField] 
    private GameObject symptomPointContainer;

    private void Awake()
    {
        symptomPointPositionAr = symptomPointContainer.GetComponentsInChildren<SymptomPointPosition>(true);
    }

    public SymptomPointPosition GetSymptomPointPosition(DiseaseEnum.BodyPartID _bodyPart)
    {
        SymptomPointPosition tmpPos = null;
        for (int i = 0; i < symptomPointPositionAr.Length; i++)
        {
            if(symptomPointPositionAr[i].bodyPartID == _bodyPart)
            {
                tmpPos = symptomPointPositionAr[i];
                break;
            }
        }

        return tmpPos;
    }
}
