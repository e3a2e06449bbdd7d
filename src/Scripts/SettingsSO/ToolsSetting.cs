/*
 * Asset holding three lists of strings, one each for sickle, axe and hammer icons.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "TOOLS_SETTING", menuName = "Chemist/Settings/Tools Setting")]
public class ToolsSetting : ScriptableObject
{
    public List<string> sickleIconSettingList;
    public List<string> axeIconSettingList;
    public List<string> hammerIconSettingList;
}
