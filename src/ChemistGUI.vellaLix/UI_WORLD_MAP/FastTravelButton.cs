/*
 * Grid button for one fast-travel destination. Set stores the data, fills the name and detail from
 * localization keys built from the field ID, and shows only the child sprite named after that ID.
 */
using UnityEngine;
using TMPro;

public class FastTravelButton : ChemistCustomButton
{
    FastTravelData travelData = null;

    [SerializeField] TextMeshProUGUI travelDestinationTxt = default;
    [SerializeField] TextMeshProUGUI travelDetailTxt = default;
    [SerializeField] Transform travelSpriteContainer = default;

    SpriteRenderer[] travelSpriteAr = null;

    public void Set(FastTravelData _travelData)
    {
        travelData = _travelData;

        // For a field ID X, the keys are UI/UI_TRAVEL_X_NAME and UI/UI_TRAVEL_X_DETAIL.
        travelDestinationTxt.text = FungsiJagat.GetLocalizeText("UI/UI_TRAVEL_" + travelData.fieldID.ToString() + "_NAME");
        travelDetailTxt.text = FungsiJagat.GetLocalizeText("UI/UI_TRAVEL_" + travelData.fieldID.ToString() + "_DETAIL");

        if(travelSpriteAr == null)
        {
            // Collected once with inactive children included, so hidden sprites can be turned back
            // on. If no name matches, all of them stay hidden.
            travelSpriteAr = travelSpriteContainer.GetComponentsInChildren<SpriteRenderer>(true);
        }

        for(int i = 0; i < travelSpriteAr.Length; i++)
        {
            bool _isValid = travelSpriteAr[i].name == travelData.fieldID.ToString();
            travelSpriteAr[i].gameObject.SetActive(_isValid);
        }
    }

    public FastTravelData GetTravelData
    {
        get => travelData;
    }
}
