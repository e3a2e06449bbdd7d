/*
 * Toggle button for fullscreen mode: a chosen value goes to SettingsManager, and the label shows
 * localized on or off text for the stored FULLSCREEN value.
 */
using TMPro;
using UnityEngine;
using UnityEngine.U2D;

public class FullscreenSettingButton : SettingButton
{
	[SerializeField]
	TextMeshProUGUI fullscreenTxt;
	protected override void InitChemistButton()
	{
		base.InitChemistButton();
		RefreshButton();
	}

	public override void SetSettings(int _x)
	{
		base.SetSettings(_x);
		SettingsManager.SET_FULLSCREEN_MODE(_x);
		LoadSettings();
	}

	public override void RefreshButton()
	{
		base.RefreshButton();
		string uiName = "";

		if(SettingsManager.GET_SETTING_DATA.FULLSCREEN == 1)
			uiName = "UI/UI_ON";
		else
			uiName = "UI/UI_OFF";

		fullscreenTxt.text = FungsiJagat.GetLocalizeText(uiName);
	}

	public override void LoadSettings()
	{
		string name = "";

		// Unlike RefreshButton, which treats every value other than 1 as off, this maps only 1 to
		// on and 3 to off.
		if(SettingsManager.GET_SETTING_DATA.FULLSCREEN == 1)
			name = "UI/UI_ON";
		else if(SettingsManager.GET_SETTING_DATA.FULLSCREEN == 3)
			name = "UI/UI_OFF";
		fullscreenTxt.text = FungsiJagat.GetLocalizeText(name);
	}
}
