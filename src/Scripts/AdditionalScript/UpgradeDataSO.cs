/*
 * UpgradeDataSO holds an upgrade's authored costs and settings; UpgradeData is a serializable
 * record that copies them through CloneData and adds a purchase flag.
 */
using System;
using UnityEngine;

[System.Serializable]
public class UpgradeData
{
    public UpgradeEnum.UpgradeID upgradeID;
    public bool upgradePurchase;
    public bool withEvent;

    public int upgradeGold;
    public int upgradeWood;
    public int upgradeStone;

    public NPCEnum.NpcID relatedNpcID;

    /// <summary>
    /// upgradePurchase keeps whatever value it already had, and upgradeRelationRequired has no
    /// counterpart here, so neither comes from the asset.
    /// </summary>
    public void CloneData(UpgradeDataSO _data)
    {
        upgradeID = _data.GetUpgradeID;
        withEvent = _data.withEvent;

        upgradeGold = _data.upgradeGold;
        upgradeWood = _data.upgradeWood;
        upgradeStone = _data.upgradeStone;

        relatedNpcID = _data.relatedNpcID;
    }
}

[CreateAssetMenu(fileName = "New Upgrade Data", menuName = "Chemist/Upgrade Data/Upgrade Data SO")]
public class UpgradeDataSO : ScriptableObject
{
    [HideInInspector]
    public string upgradeID;

    public int upgradeGold;
    public int upgradeWood;
    public int upgradeStone;
    public int upgradeRelationRequired;
    public bool withEvent = false;

    public NPCEnum.NpcID relatedNpcID;

    public UpgradeEnum.UpgradeID GetUpgradeID
    {
        get
        {
            // The id comes from the asset's name, not from the upgradeID field; a name that fails
            // to parse gives NONE.
            return Enum.TryParse(this.name, out UpgradeEnum.UpgradeID result) ? result : UpgradeEnum.UpgradeID.NONE;
        }
    }
}
