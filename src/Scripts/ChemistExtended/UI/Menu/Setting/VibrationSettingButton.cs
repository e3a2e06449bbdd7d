/// <summary>
/// Settings row for vibration that works like the vsync row: SetSettings passes the step to
/// SettingsManager.SET_VIBRATION before redrawing, InitChemistButton draws the label once at setup,
/// and the label shows the localized on text only when the stored VIBRATION value is exactly 1,
/// otherwise the off text.
/// </summary>
public class VibrationSettingButton : SettingButton
{
    [UnityEngine.SerializeField]
    private TMPro.TextMeshProUGUI vibrationSettingTxt;

    protected override void InitChemistButton()
    {
        base.InitChemistButton();
        RefreshButton();
    }

    public override void SetSettings(int _x)
    {
        base.SetSettings(_x);
        SettingsManager.SET_VIBRATION(_x);
        RefreshButton();
    }

    public override void LoadSettings()
    {
        base.RefreshButton();
        string key = "";
        if (SettingsManager.GET_SETTING_DATA.VIBRATION == 1)
        {
            key = "UI/UI_ON"; 
        }
        else
        {
            key = "UI/UI_OFF";
        }
        vibrationSettingTxt.text = FungsiJagat.GetLocalizeText(key);
    }

    public override void RefreshButton()
    {
        base.RefreshButton();
        string key = "";
        if (SettingsManager.GET_SETTING_DATA.VIBRATION == 1)
        {
            key = "UI/UI_ON";
        }
        else
        {
            key = "UI/UI_OFF";
        }
        vibrationSettingTxt.text = FungsiJagat.GetLocalizeText(key);
    }
}
