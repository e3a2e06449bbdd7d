/*
 * Setting row that passes left/right steps to SettingsManager.SET_RESOLUTION, then shows the
 * resolution string that SettingsManager reports.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class ResolutionSettingButton : SettingButton
{
    [SerializeField] private TextMeshProUGUI resolutionTxt;
    
    public override void SetSettings (int _x)
	{
		// The base call gives the arrow feedback before the resolution changes.
		base.SetSettings (_x);
        
        SettingsManager.SET_RESOLUTION(_x);
        LoadSettings();
	}
    
    public override void LoadSettings ()
    {
        resolutionTxt.text = SettingsManager.GET_RESOLUTION_STRING;
    }
}
