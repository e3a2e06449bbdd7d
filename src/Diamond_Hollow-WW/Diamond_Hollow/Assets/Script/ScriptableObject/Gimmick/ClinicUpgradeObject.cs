/*
 * Keeps the clinic's visible model in step with the clinic level from ChemistUpgradeManager and
 * plays the event tied to that level. Awake registers with the manager, refreshes the model, then
 * builds the event list. The event list is indexed by level itself: level 0 plays the intro event,
 * and levels 1 to 3 play the numbered upgrade events.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClinicUpgradeObject : UpgradeObject
{
    [SerializeField] private List<GameObject> clinicObjectList;

    private List<ChemistEventEnum.ChemistEventID> clinicEventIDList;

    private void Awake()
    {
        ChemistUpgradeManager.REGISTER(this);
        this.RefreshUpgradeObject();

        this.clinicEventIDList = new List<ChemistEventEnum.ChemistEventID>();
        this.clinicEventIDList.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_CLINIC_INTRO);
        this.clinicEventIDList.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_UPGRADE_CLINIC_01);
        this.clinicEventIDList.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_UPGRADE_CLINIC_02);
        this.clinicEventIDList.Add(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_UPGRADE_CLINIC_03);
    }

    public override void RefreshUpgradeObject()
    {
        int level = ChemistUpgradeManager.GET_CLINIC_LEVEL;
        // Every model is deactivated before the one at the level index is turned on, so
        // clinicObjectList needs an entry for each level from 0.
        for (int i = 0; i < clinicObjectList.Count; i++)
        {
            this.clinicObjectList[i].SetActive(false);
        }

        clinicObjectList[level].SetActive(true);
    }

    public override void ApplyUpgrade()
    {
        int level = ChemistUpgradeManager.GET_CLINIC_LEVEL;
        // The level indexes the four-entry list directly, so it must lie between 0 and 3 here.
        ChemistEventEnum.ChemistEventID clinicEventID = this.clinicEventIDList[level];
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
        int level = ChemistUpgradeManager.GET_CLINIC_LEVEL;
        for (int i = 0; i < clinicObjectList.Count; i++)
        {
            this.clinicObjectList[i].SetActive(false);
        }

        // Activates only the next level's model, e.g. level 1 shows entry 2, so level+1 must be
        // within the list.
        clinicObjectList[level + 1].SetActive(true);
    }

    public override UpgradeEnum.UpgradeID GetUpgradeID
    {
        get
        {
            int level = ChemistUpgradeManager.GET_CLINIC_LEVEL;

            // A level outside 0 to 3 falls back to CLINIC_00.
            UpgradeEnum.UpgradeID currentUpgradeID = UpgradeEnum.UpgradeID.CLINIC_00;
            if (level == 0)
            {
                currentUpgradeID = UpgradeEnum.UpgradeID.CLINIC_00;
            }

            if (level == 1)
            {
                currentUpgradeID = UpgradeEnum.UpgradeID.CLINIC_01;
            }

            if (level == 2)
            {
                currentUpgradeID = UpgradeEnum.UpgradeID.CLINIC_02;
            }

            if (level == 3)
            {
                currentUpgradeID = UpgradeEnum.UpgradeID.CLINIC_03;
            }

            return currentUpgradeID;
        }
    }
}
