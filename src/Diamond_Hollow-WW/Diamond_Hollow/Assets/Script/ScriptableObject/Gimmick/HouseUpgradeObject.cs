/*
 * Shows the post-drop model for the level from ChemistUpgradeManager and plays an event tied to
 * that level. Both the models and the events are set in the inspector. Awake only registers with
 * the manager and refreshes the model.
 */
using System.Collections.Generic;
using UnityEngine;

public class HouseUpgradeObject : UpgradeObject
{
    [SerializeField] private List<GameObject> postDropObjectList;

    [SerializeField] private List<ChemistEventEnum.ChemistEventID> postDropEventIDList;

    private void Awake()
    {
        ChemistUpgradeManager.REGISTER(this);
        this.RefreshUpgradeObject();
    }

    public override void RefreshUpgradeObject()
    {
        int level = ChemistUpgradeManager.GET_POST_DROP_LEVEL;
        for (int i = 0; i < postDropObjectList.Count; i++)
        {
            this.postDropObjectList[i].SetActive(false);
        }

        // postDropObjectList is indexed by the level itself, so entry 0 stands for level 0.
        postDropObjectList[level].SetActive(true);
    }

    public override void ApplyUpgrade()
    {
        int level = ChemistUpgradeManager.GET_POST_DROP_LEVEL;
        // postDropEventIDList is also indexed by level, so it needs an entry for level 0; a NONE
        // entry lets a level play no event.
        ChemistEventEnum.ChemistEventID clinicEventID = this.postDropEventIDList[level];
        switch (clinicEventID)
        {
            case ChemistEventEnum.ChemistEventID.NONE:
                break;

            default:
                ChemistEventManager.PLAY_EVENT(clinicEventID);
                break;
        }
    }

    public override void ApplyBeforeAfter()
    {
        int level = ChemistUpgradeManager.GET_POST_DROP_LEVEL;
        for (int i = 0; i < postDropObjectList.Count; i++)
        {
            this.postDropObjectList[i].SetActive(false);
        }

        // Shows only the model one level above the current one, e.g. level 0 shows entry 1; the
        // level itself is not changed.
        postDropObjectList[level + 1].SetActive(true);
    }

    public override UpgradeEnum.UpgradeID GetUpgradeID
    {
        get
        {
            int level = ChemistUpgradeManager.GET_POST_DROP_LEVEL;

            // Levels 0 to 4 map to POST_DROP_00 through POST_DROP_04; any other level gives
            // POST_DROP_00.
            UpgradeEnum.UpgradeID currentUpgradeID = UpgradeEnum.UpgradeID.POST_DROP_00;
            if(level == 0)
            {
                currentUpgradeID = UpgradeEnum.UpgradeID.POST_DROP_00;
            }

            if (level == 1)
            {
                currentUpgradeID = UpgradeEnum.UpgradeID.POST_DROP_01;
            }

            if (level == 2)
            {
                currentUpgradeID = UpgradeEnum.UpgradeID.POST_DROP_02;
            }

            if (level == 3)
            {
                currentUpgradeID = UpgradeEnum.UpgradeID.POST_DROP_03;
            }

            if (level == 4)
            {
                currentUpgradeID = UpgradeEnum.UpgradeID.POST_DROP_04;
            }

            return currentUpgradeID;
        }
    }
}
