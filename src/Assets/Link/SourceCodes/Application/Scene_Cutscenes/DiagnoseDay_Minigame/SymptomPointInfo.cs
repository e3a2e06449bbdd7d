using UnityEngine;
using TMPro;

//Info of the symptom under the magnifier : the symptom and the potion that heals it
public class SymptomPointInfo : MonoBehaviour
{
    [SerializeField] private GameObject infoContainer;
    [SerializeField] private Vector3 rightInfoPosition;//magnifier on the left side of the body
    [SerializeField] private Vector3 leftInfoPosition;//magnifier on the right side of the body

    [SerializeField] private TextMeshProUGUI symptomNameTxt;
    [SerializeField] private SymptomPotionInfo symptomPotionInfo;

    public void Set(SymptomPointData _data, int _offset)
    {
        infoContainer.transform.localPosition = _offset == 0 ? rightInfoPosition : leftInfoPosition;

        symptomNameTxt.text = FungsiJagat.GetLocalizeText("Symptom/" + _data.symptomID.ToString());

        if (_data.potionID == PotionEnum.PotionID.NONE)
        {
            symptomPotionInfo.gameObject.SetActive(false);
        }
        else
        {
            symptomPotionInfo.Set(_data.potionID);
        }
    }

    public void PlaySymptomFoundAnim(PotionEnum.PotionID _potionID)
    {
        gameObject.SetActive(true);

        if (_potionID == PotionEnum.PotionID.NONE)
            return;

        symptomPotionInfo.Set(_potionID);
        symptomPotionInfo.PlayAnimation();
    }
}
