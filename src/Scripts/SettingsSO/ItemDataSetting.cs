/*
 * Asset holding HP and stamina values for item grades, as a list of GradeSetting entries edited in
 * the inspector.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GradeSetting
{
    public ItemEnum.ItemGrade GRADE;
    public int HP;
    public int STAMINA;
}

[CreateAssetMenu(fileName = "ITEM_DATA_SETTING", menuName = "Chemist/Settings/Item Data Setting")]
public class ItemDataSetting : ScriptableObject
{
    public List<GradeSetting> gradeSettings;
}
