/*
 * Shows the controller icon for one legend ID beside a localized label, redrawing both in Awake
 * and whenever ControllerManager raises OnDeviceChange.
 */
using TMPro;
using UnityEngine;

public class ControlLegendButtonWithText : MonoBehaviour
{

    #region DATA
    [SerializeField] private tk2dSprite buttonIcon;
    [SerializeField] private ControllerEnum.LegendID legendID;

    [SerializeField] private TextMeshProUGUI legendTxt;
    #endregion

    #region METHOD
    private void Awake()
    {
        ControllerManager.OnDeviceChange += OnDeviceChange;
        buttonIcon.SetSprite(ControllerManager.GET_CONTROLLER_SPRITE_BY_LEGEND_ID(legendID));
        // The localization key is "Legend/" plus the enum member's name, so renaming a LegendID
        // member changes the key that is looked up.
        legendTxt.text = FungsiJagat.GetLocalizeText("Legend/" + legendID.ToString());
    }
    private void OnDestroy()
    {
        ControllerManager.OnDeviceChange -= OnDeviceChange;
    }
    private void OnDeviceChange(object s, System.EventArgs e)
    {
        buttonIcon.SetSprite(ControllerManager.GET_CONTROLLER_SPRITE_BY_LEGEND_ID(legendID));
		legendTxt.text = FungsiJagat.GetLocalizeText("Legend/" + legendID.ToString());
	}
	#endregion
}
