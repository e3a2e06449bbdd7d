/// <summary>
/// Settings row that toggles vertical sync: SetSettings forwards the navigation step to
/// SettingsManager.SET_VSYNC and then redraws, and both LoadSettings and RefreshButton show the
/// localized on text when the stored VYSNC value equals 1 and the off text for any other value, so
/// 0 or an unexpected number both read as off.
/// </summary>
public class VSyncSettingButton : SettingButton {
    [UnityEngine.SerializeField]
    private TMPro.TextMeshProUGUI vsyncSettingTxt;

    protected override void InitChemistButton()
    {
        base.InitChemistButton();
        RefreshButton();
    }

    public override void SetSettings(int _x)
    {
        base.SetSettings(_x);
        SettingsManager.SET_VSYNC(_x);
        RefreshButton();
    }

    public override void LoadSettings()
    {
        base.RefreshButton();
        string key = "";
        if (SettingsManager.GET_SETTING_DATA.VYSNC == 1)
        {
            key = "UI/UI_ON";
        }
        else
        {
            key = "UI/UI_OFF";
        }
        vsyncSettingTxt.text = FungsiJagat.GetLocalizeText(key);
    }

    public override void RefreshButton()
    {
        base.RefreshButton();
        string key = "";
        if(SettingsManager.GET_SETTING_DATA.VYSNC == 1)
        {
            key = "UI/UI_ON";
        }
        else
        {
            key = "UI/UI_OFF";
        }
        vsyncSettingTxt.text = FungsiJagat.GetLocalizeText(key);
    }
}
