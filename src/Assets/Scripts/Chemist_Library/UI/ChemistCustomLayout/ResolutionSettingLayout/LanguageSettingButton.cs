/*
 * Setting row that changes the language through SettingsManager, then shows the current language's
 * name, looked up with I2 Localization from the current code.
 */
using UnityEngine;
using I2.Loc;
using TMPro;
using UnityEngine.UI;

public class LanguageSettingButton : SettingButton
{
    [SerializeField] private TextMeshProUGUI languageSettingTxt;
    
    public override void SetSettings (int _x)
	{
		// The base call presses the arrow that matches the step; the label is redrawn after the
		// language changes.
		base.SetSettings (_x);
        
        SettingsManager.SET_LANGUAGE(_x);
        LoadSettings();
	}
    
    public override void LoadSettings ()
    {
        languageSettingTxt.text = LocalizationManager.GetLanguageFromCode(SettingsManager.GET_CURRENT_LANGUAGE_CODE);
    }
}
