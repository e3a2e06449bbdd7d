/*
 * Tracks a requirement that is met once a set of game events has been triggered. INIT stores the
 * quest ID and activates each target event through ChemistEventManager. SetQuestTrackerEvent
 * subscribes to the static ChemistEventPlayer.eventQuestTrigger; each matching event is then
 * marked triggered in CURRENT_EVENT_TRIGGERED, completion is rechecked and the owning quest is
 * told to update. The static event keeps a reference to this instance until
 * RemoveQuestTrackerEvent unsubscribes it. LOAD rebuilds progress from saved quest data.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class QuestEventRequirement : QuestRequirement
{
    public List<QuestEventRequirement_List> CURRENT_EVENT_TRIGGERED;
    public List<QuestEventRequirement_List> TARGET_EVENT_TRIGGERED;

    public override void INIT(ChemistQuestEnum.ChemistQuestID _questID)
    {
        base.INIT(_questID);
        foreach (QuestEventRequirement_List ev in this.TARGET_EVENT_TRIGGERED)
        {
            ChemistEventManager.ACTIVATE_EVENT(ev.GetEventID, 0);
        }

    }

    /// <summary>
    /// Replaces progress with new entries copied from the saved ones, so marking events later does
    /// not touch the saved objects. The quest's requirement must be a QuestEventRequirement; for
    /// any other type the cast yields null and the loop throws.
    /// </summary>
    public override void LOAD(QuestData quest)
    {
        base.LOAD(quest);
        CURRENT_EVENT_TRIGGERED = new List<QuestEventRequirement_List>();

        QuestEventRequirement data = quest.GetQuestRequirement as QuestEventRequirement;
        for (int i = 0; i < data.CURRENT_EVENT_TRIGGERED.Count; i++)
        {
            QuestEventRequirement_List newData = new QuestEventRequirement_List(data.CURRENT_EVENT_TRIGGERED[i].eventID, data.CURRENT_EVENT_TRIGGERED[i].triggered);
            CURRENT_EVENT_TRIGGERED.Add(newData);
        }
    }

    /// <summary>
    /// Events outside the target list record no progress but still notify the quest through
    /// base.UpdateQuest. A target event seen for the first time gets an untriggered entry that is
    /// set to triggered immediately, so each call for a target event leaves that event triggered.
    /// </summary>
    public override void UpdateQuest(ChemistEventEnum.ChemistEventID eventID)
    {
        if (TARGET_EVENT_TRIGGERED.Find(x => x.GetEventID == eventID) != null)
        {
            if (CURRENT_EVENT_TRIGGERED.Find(x => x.GetEventID == eventID) == null)
            {
                CURRENT_EVENT_TRIGGERED.Add(new QuestEventRequirement_List(eventID.ToString(), false));
            }
            if (CURRENT_EVENT_TRIGGERED.Find(x => x.GetEventID == eventID).triggered == false)
            {
                CURRENT_EVENT_TRIGGERED.Find(x => x.GetEventID == eventID).triggered = true;
            }
            CheckRequirementFulfilled(eventID);
        }
        base.UpdateQuest();
    }

    public override void CloneData(QuestEventRequirement _target)
    {
        _target.questRequirementComplete = this.questRequirementComplete;
        _target.questRequirementType = this.questRequirementType;
        foreach (QuestEventRequirement_List q in this.TARGET_EVENT_TRIGGERED)
        {
            _target.TARGET_EVENT_TRIGGERED.Add(new QuestEventRequirement_List(q.eventID, q.triggered));
        }
        _target.CURRENT_EVENT_TRIGGERED = new List<QuestEventRequirement_List>();
    }

    /// <summary>
    /// The requirement is complete only when every target event has a progress entry, matched by
    /// its eventID string, with triggered set. A missing entry or a false flag ends the scan. The
    /// eventID argument plays no part in that decision.
    /// </summary>
    private void CheckRequirementFulfilled(ChemistEventEnum.ChemistEventID eventID)
    {
        if (questRequirementComplete) { return; }
        //check if fulfilled

        bool isFulfilled = true;

        ChemistEventSO ev2 = null;
        foreach (QuestEventRequirement_List er in TARGET_EVENT_TRIGGERED)
        {
            ev2 = ChemistEventManager.GET_EVENT_BY_ID(er.GetEventID);
            if (CURRENT_EVENT_TRIGGERED.Find(x => x.eventID == er.eventID) != null)
            {
                if (CURRENT_EVENT_TRIGGERED.Find(x => x.eventID == er.eventID).triggered == false)
                { isFulfilled = false; break; }
            }
            else
            { isFulfilled = false; break; }
        }
        this.questRequirementComplete = isFulfilled;

        if (ev2.triggerOnNpc)
        {
            var a = ev2.GetNpcID;
        }

        if (questRequirementComplete)
        {
            if (OnRequirementComplete != null)
                OnRequirementComplete();
        }
    }

    public override void CheatFinishQuest()
    {
        // Completion is forced without touching CURRENT_EVENT_TRIGGERED, so
        // GetCurrentEventTriggered can still return false afterwards.
        this.questRequirementComplete = true;
        if (this.questRequirementComplete)
        {
            if (OnRequirementComplete != null)
                OnRequirementComplete();
        }
    }

    public override void SetQuestTrackerEvent()
    {
        foreach (QuestEventRequirement_List ev in this.TARGET_EVENT_TRIGGERED)
        {
            ChemistEventSO ev2 = ChemistEventManager.GET_EVENT_BY_ID(ev.GetEventID);
            if(ev2.triggerOnNpc)
            { 
                var a = ev2.GetNpcID;
            }
        }
 
        ChemistEventPlayer.eventQuestTrigger += EventQuestTriggered;
    }

    public override void RemoveQuestTrackerEvent()
    {
        ChemistEventPlayer.eventQuestTrigger -= EventQuestTriggered;
    }
    
    /// <summary>
    /// Non-target events are filtered out here, so unlike a direct UpdateQuest call they never
    /// reach the quest update.
    /// </summary>
    private void EventQuestTriggered(ChemistEventEnum.ChemistEventID eventID)
    {
        if (TARGET_EVENT_TRIGGERED != null && TARGET_EVENT_TRIGGERED.Count>0)
        {
            if (TARGET_EVENT_TRIGGERED.Find(x => x.GetEventID == eventID) != null)
            {
                UpdateQuest(eventID);
            }
        }
    }

    /// <summary>
    /// Returns false both for events outside the target list and for target events not yet seen.
    /// </summary>
    public bool GetCurrentEventTriggered(ChemistEventEnum.ChemistEventID eventID)
    {
        if(TARGET_EVENT_TRIGGERED.Find(x => x.GetEventID == eventID) != null)
        {
            if (CURRENT_EVENT_TRIGGERED.Find(x => x.GetEventID == eventID) != null)
            {
                return CURRENT_EVENT_TRIGGERED.Find(x => x.GetEventID == eventID).triggered;
            }
        }
        return false;
    }
}
