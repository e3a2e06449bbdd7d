/*
 * Shows the cauldron model that matches the level held by ChemistUpgradeManager and plays the
 * event tied to a reached level. Awake registers with the manager and refreshes the model before
 * the event list exists, which is why ApplyUpgrade checks the list for null. cauldronObjectList is
 * indexed directly by level, so it needs an entry for level 0 and for each level up to one past
 * the highest level ApplyBeforeAfter is called at.
 */
using System.Collections.Generic;
using UnityEngine;

public class CauldronUpgradeObject : UpgradeObject
{
    [SerializeField] private List<GameObject> cauldronObjectList;

    private List<ChemistEventEnum.ChemistEventID> cauldronEventIDList;

    private void Awake()
    {
        ChemistUpgradeManager.REGISTER(this);
        this.RefreshUpgradeObject();

        cauldronEventIDList = new List<ChemistEventEnum.ChemistEventID>();
        cauldronEventIDList.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_UPGRADE_CAULDRON_01);
        cauldronEventIDList.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_UPGRADE_CAULDRON_02);
        cauldronEventIDList.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_UPGRADE_CAULDRON_03);
        cauldronEventIDList.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_UPGRADE_CAULDRON_04);
        cauldronEventIDList.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_UPGRADE_CAULDRON_05);
    }

    public override void RefreshUpgradeObject()
    {
        int level = ChemistUpgradeManager.GET_CAULDRON_LEVEL;
        // All models are hidden first so that exactly one stays active afterwards.
        for (int i = 0; i < cauldronObjectList.Count; i++)
        {
            cauldronObjectList[i].SetActive(false);
        }

        cauldronObjectList[level].SetActive(true);
    }

    public override void ApplyUpgrade()
    {
        if (this.cauldronEventIDList == null) { return; }

        int level = ChemistUpgradeManager.GET_CAULDRON_LEVEL;

        // Levels above the list's five events play nothing.
        if (level > cauldronEventIDList.Count) { return; }
        Debug.Log("LEVEL : " + level);
        // Events are offset by one: level 1 plays entry 0 and level 5 plays entry 4.
        ChemistEventEnum.ChemistEventID cauldronEventID = this.cauldronEventIDList[level - 1];

        switch (cauldronEventID)
        {
            case ChemistEventEnum.ChemistEventID.NONE:
                break;

            default:
                ChemistEventManager.PLAY_EVENT(cauldronEventID);
                break;
        }
    }

    public override void ApplyBeforeAfter()
    {
        int level = ChemistUpgradeManager.GET_CAULDRON_LEVEL;
        for (int i = 0; i < cauldronObjectList.Count; i++)
        {
            cauldronObjectList[i].SetActive(false);
        }

        // Shows the model one step above the current level, e.g. level 2 shows only entry 3; the
        // stored level itself is not changed.
        cauldronObjectList[level + 1].SetActive(true);
    }

    public override UpgradeEnum.UpgradeID GetUpgradeID
    {
        get
        {
            int level = ChemistUpgradeManager.GET_CAULDRON_LEVEL;

            // A level outside 0 to 5 returns CAULDRON_00.
            UpgradeEnum.UpgradeID currentUpgradeID = UpgradeEnum.UpgradeID.CAULDRON_00;
            if (level == 0)
            {
                currentUpgradeID = UpgradeEnum.UpgradeID.CAULDRON_00;
            }

            if (level == 1)
            {
                currentUpgradeID = UpgradeEnum.UpgradeID.CAULDRON_01;
            }

            if (level == 2)
            {
                currentUpgradeID = UpgradeEnum.UpgradeID.CAULDRON_02;
            }

            if (level == 3)
            {
                currentUpgradeID = UpgradeEnum.UpgradeID.CAULDRON_03;
            }

            if (level == 4)
            {
                currentUpgradeID = UpgradeEnum.UpgradeID.CAULDRON_04;
            }

            if (level == 5)
            {
                currentUpgradeID = UpgradeEnum.UpgradeID.CAULDRON_05;
            }

            return currentUpgradeID;
        }
    }
}
