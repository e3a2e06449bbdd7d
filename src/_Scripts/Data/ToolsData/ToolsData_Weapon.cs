/*
 * Tool data for a weapon that adds its weapon ID and a list of power multipliers. Its icon name is
 * looked up from the weapon type through ChemistUpgradeManager.
 */
using GlobalEnum;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Battle/Data/ToolsData/_WEAPON", fileName = "ToolsData_WEAPON_ ")]
public class ToolsData_Weapon : ToolsData
{
    [Header("Specific Settings")]
    [SerializeField] private WeaponID _weaponID;

    [Header("Power Multipliers")]
    [SerializeField] protected List<float> powerMultipliers;

    public WeaponID weaponID => _weaponID;
    public List<float> PowerMultipliers => powerMultipliers;
    public override string IconName => ChemistUpgradeManager.GET_TOOL_ICON_NAME(weaponType);
}
