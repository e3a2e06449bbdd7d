/*
 * Supplies the BODY_PART and SYMPTOM localization parameters. The static constructor registers the
 * lookup with I2's LocalizationManager the first time this class is touched.
 */
using I2.Loc;

public static class ChemistLocParamManager
{
    public static string BODY_PART = string.Empty;
    public static string SYMPTOM = string.Empty;

    static ChemistLocParamManager()
    {
        LocalizationManager.ParamManagers.Add(GetParameterValue);
    }

    private static string GetParameterValue(string _param)
    {
        switch (_param)
        {
            case "BODY_PART": return BODY_PART;
            case "SYMPTOM": return SYMPTOM;
            // Returning null leaves any other parameter name to the other registered managers.
            default: return null;
        }
    }
}
