/*
 * Tracks numeric goals as CURRENT and TARGET pairs: an NPC FP level count, the cauldron level,
 * town upgrades, and completed events under a tag. INIT reads current values from the managers for
 * goals with a positive target. SetQuestTrackerEvent subscribes to manager events that refresh a
 * value and call UpdateQuest. UpdateQuest rechecks every pair and then notifies the owning quest.
 * A goal whose target is 0 is met whenever its current value is at least 0, so unused goals do not
 * block completion.
 */
using System.Linq;

[System.Serializable]
public class QuestProgressRequirement : QuestRequirement
{
    public int CURRENT_FP_COUNT;
    public int CURRENT_TOWN_UPGRADE_COUNT;
    public int CURRENT_CAULDRON_LEVEL;
    public int CURRENT_EVENT_TAG_COUNT;
    public int TARGET_FP_COUNT;
    public int TARGET_FP_LEVEL;
    public int TARGET_CAULDRON_LEVEL;
    public int TARGET_TOWN_UPGRADE_COUNT;
    public string TARGET_EVENT_TAG;
    public int TARGET_EVENT_TAG_COUNT;

    /// <summary>
    /// The event tag count is the number of states for TARGET_EVENT_TAG reported as COMPLETED. The
    /// FP count is whatever NPCManager.GET_FP_LEVEL_COUNT returns for TARGET_FP_LEVEL. Goals
    /// without a positive target keep their existing values.
    /// </summary>
    public override void INIT(ChemistQuestEnum.ChemistQuestID _questID)
    {
        base.INIT(_questID);

        if(TARGET_EVENT_TAG_COUNT>0)
        {
            this.CURRENT_EVENT_TAG_COUNT = ChemistEventManager.GET_EVENT_STATE(TARGET_EVENT_TAG).Where(x => x.GetEventState == EventState.COMPLETED).ToList().Count;
        }
        if (TARGET_FP_COUNT > 0)
        {
            this.CURRENT_FP_COUNT = NPCManager.GET_FP_LEVEL_COUNT(TARGET_FP_LEVEL);
        }
        if (TARGET_CAULDRON_LEVEL > 0)
        {
            this.CURRENT_CAULDRON_LEVEL = ChemistUpgradeManager.GET_CAULDRON_LEVEL;
        }
    }

    /// <summary>
    /// Restores only the FP and event tag values. The cauldron and town upgrade fields keep
    /// whatever they hold, and nothing changes when the saved quest has no progress requirement.
    /// </summary>
    public override void LOAD(QuestData quest)
    {
        base.LOAD(quest);
        if(quest.questProgressReq != null)
        {
            QuestProgressRequirement data = quest.questProgressReq;
            this.CURRENT_FP_COUNT = data.CURRENT_FP_COUNT;
            this.CURRENT_EVENT_TAG_COUNT = data.CURRENT_EVENT_TAG_COUNT;
            this.TARGET_FP_COUNT = data.TARGET_FP_COUNT;
            this.TARGET_EVENT_TAG_COUNT = data.TARGET_EVENT_TAG_COUNT;
        }
    }

    public override void UpdateQuest()
    {
        CheckRequirementFulfilled();

        base.UpdateQuest();
    }

    public override void CloneData(QuestProgressRequirement _target)
    {
        _target.questRequirementComplete = this.questRequirementComplete;
        _target.questRequirementType = this.questRequirementType;

        _target.TARGET_FP_COUNT = this.TARGET_FP_COUNT;
        _target.TARGET_FP_LEVEL = this.TARGET_FP_LEVEL;
        _target.TARGET_CAULDRON_LEVEL = this.TARGET_CAULDRON_LEVEL;
        _target.TARGET_TOWN_UPGRADE_COUNT = this.TARGET_TOWN_UPGRADE_COUNT;
        _target.TARGET_EVENT_TAG = this.TARGET_EVENT_TAG;
        _target.TARGET_EVENT_TAG_COUNT = this.TARGET_EVENT_TAG_COUNT;

        this.CURRENT_FP_COUNT = 0;
        this.CURRENT_TOWN_UPGRADE_COUNT = 0;
        this.CURRENT_CAULDRON_LEVEL = 0;
        this.CURRENT_EVENT_TAG_COUNT = 0;
    }

    /// <summary>
    /// Every pair is checked without stopping early. Example: FP at 2 of 3 with the cauldron at 4
    /// of 4 leaves the requirement incomplete. Once FP reaches 3, it completes and the callback
    /// fires, and the early return keeps it from firing again.
    /// </summary>
    private void CheckRequirementFulfilled()
    {
        if (questRequirementComplete) { return; }

        bool isFulfilled = true;

        if (CURRENT_FP_COUNT < TARGET_FP_COUNT)
        { isFulfilled = false; }

        if (CURRENT_CAULDRON_LEVEL < TARGET_CAULDRON_LEVEL)
        { isFulfilled = false; }

        if (CURRENT_TOWN_UPGRADE_COUNT < TARGET_TOWN_UPGRADE_COUNT)
        { isFulfilled = false; }

        if (CURRENT_EVENT_TAG_COUNT < TARGET_EVENT_TAG_COUNT)
        { isFulfilled = false; }

        this.questRequirementComplete = isFulfilled;

        if (this.questRequirementComplete)
        {
            if (OnRequirementComplete != null)
                OnRequirementComplete();
        }
    }

    public override void SetQuestTrackerEvent()
    {
        NPCManager.OnFPLevelUp += EventFPLevelUP;
        ChemistUpgradeManager.OnUpgradeComplete += CauldronLevelUP;
        ChemistEventPlayer.eventProgressTrigger += EventProgressTriggered;
    }

    public override void RemoveQuestTrackerEvent()
    {
        NPCManager.OnFPLevelUp -= EventFPLevelUP;
        ChemistUpgradeManager.OnUpgradeComplete -= CauldronLevelUP;
        ChemistEventPlayer.eventProgressTrigger -= EventProgressTriggered;
    }

    /// <summary>
    /// Progress is recounted only when the target level is above 1 and the target count is
    /// positive. Otherwise FP level-ups leave the count unchanged.
    /// </summary>
    private void EventFPLevelUP()
    {
        if(TARGET_FP_LEVEL>1)
        {
            if(TARGET_FP_COUNT>0)
            {
                this.CURRENT_FP_COUNT = NPCManager.GET_FP_LEVEL_COUNT(TARGET_FP_LEVEL);
                UpdateQuest();
            }
        }
    }

    private void CauldronLevelUP(object sender, System.EventArgs e)
    {
        if (TARGET_CAULDRON_LEVEL > 0)
        {
            // The level is read from the manager rather than incremented, so every upgrade
            // completion syncs the stored value.
            this.CURRENT_CAULDRON_LEVEL = ChemistUpgradeManager.GET_CAULDRON_LEVEL;
            UpdateQuest();
        }
    }

    private void TownUpgradeUP()
    {
        if (TARGET_TOWN_UPGRADE_COUNT > 0)
        {
            UpdateQuest();
        }
    }

    /// <summary>
    /// Recounts from scratch each time, so repeated triggers cannot count twice. Example: three
    /// states under the tag with two COMPLETED gives 2.
    /// </summary>
    private void EventProgressTriggered()
    {
        if (TARGET_EVENT_TAG != "")
        {

            var currentEventAchieved = ChemistEventManager.GET_EVENT_STATE(TARGET_EVENT_TAG);
            int progressTimes = 0;
            for(int i=0; i<currentEventAchieved.Count; i++)
            {
                if (currentEventAchieved[i].GetEventState == EventState.COMPLETED)
                {
                    progressTimes++;
                }
            }
            CURRENT_EVENT_TAG_COUNT = progressTimes;
            UpdateQuest();
        }
    }

    public override void CheatFinishQuest()
    {
        // Completion is forced without changing any current value.
        this.questRequirementComplete = true;
        if (this.questRequirementComplete)
        {
            if (OnRequirementComplete != null)
                OnRequirementComplete();
        }
    }
}
