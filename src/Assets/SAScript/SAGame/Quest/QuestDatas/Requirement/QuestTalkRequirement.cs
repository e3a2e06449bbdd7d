/*
 * Tracks a quest requirement that is met once the player has talked to every NPC in a target list.
 * After SetQuestTrackerEvent subscribes it, each end-of-talk event from NpcInteractionUI goes
 * through UpdateQuest, which marks the NPC as talked and then checks all targets, raising
 * OnRequirementComplete when they are all met. LOAD restores progress from a saved quest's
 * requirement. CloneData copies the target and dialog lists into another instance with empty
 * progress. The dialog lookups give an NPC its quest dialog only until that NPC has been talked
 * to.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class QuestTalkRequirement : QuestRequirement
{
    /// <summary>
    /// Progress list, filled at runtime by LOAD and UpdateQuest and hidden from the Inspector,
    /// unlike the two lists below.
    /// </summary>
    [HideInInspector]
    public List<QuestTalkWithNPC_List> CURRENT_TALK_WITH_NPC; // list of npcs to talk with

    public List<QuestTalkWithNPC_List> TARGET_TALK_WITH_NPC; // list of npcs to talk with
    public List<QuestTalkDialog_List> DIALOG_TALK_WITH_NPC;

    /// <summary>
    /// Rebuilds progress from quest's requirement, which must be a QuestTalkRequirement. Each entry
    /// is recreated from its npc and talked values, so the two lists do not share entries.
    /// </summary>
    public override void LOAD(QuestData quest)
    {
        base.LOAD(quest);
        CURRENT_TALK_WITH_NPC = new List<QuestTalkWithNPC_List>();
        QuestTalkRequirement l = quest.GetQuestRequirement as QuestTalkRequirement;
        for(int i = 0; i < l.CURRENT_TALK_WITH_NPC.Count; i++)
        {
            QuestTalkWithNPC_List q = new QuestTalkWithNPC_List(l.CURRENT_TALK_WITH_NPC[i].npc, l.CURRENT_TALK_WITH_NPC[i].talked);
            CURRENT_TALK_WITH_NPC.Add(q);
        }
    }

    public override void UpdateQuest(NPCEnum.NpcID npc)
    {
        // Talk events for NPCs outside the target list are ignored. A targeted NPC gets a progress
        // entry on first contact, with its name passed through ToString.
        if(TARGET_TALK_WITH_NPC.Find(x => x.GetNPC == npc) != null)
        {
            if(CURRENT_TALK_WITH_NPC.Find(x => x.GetNPC == npc) == null)
            {
                CURRENT_TALK_WITH_NPC.Add(new QuestTalkWithNPC_List(npc.ToString(), false));
            }

            if(!CURRENT_TALK_WITH_NPC.Find(x => x.GetNPC == npc).talked)
            {
                CURRENT_TALK_WITH_NPC.Find(x => x.GetNPC == npc).talked = true;
            }

            CheckRequirementFulfilled(npc);
        }
        return;
    }

    /// <summary>
    /// Appends to _target's existing target and dialog lists instead of replacing them, so those
    /// lists must be non-null; _target's progress starts empty.
    /// </summary>
    public override void CloneData(QuestTalkRequirement _target)
    {
        _target.questRequirementComplete = questRequirementComplete;
        _target.questRequirementType = questRequirementType;
        foreach(QuestTalkWithNPC_List t in TARGET_TALK_WITH_NPC)
        {
            _target.TARGET_TALK_WITH_NPC.Add(new QuestTalkWithNPC_List(t.npc, t.talked));
        }

        foreach(QuestTalkDialog_List _dialog in DIALOG_TALK_WITH_NPC)
        {
            _target.DIALOG_TALK_WITH_NPC.Add(new QuestTalkDialog_List(_dialog.npc, _dialog.dialog));
        }
        _target.CURRENT_TALK_WITH_NPC = new List<QuestTalkWithNPC_List>();
    }

    /// <summary>
    /// For example, with targets A and B and only A talked to, the check fails at B; a target with
    /// no progress entry fails too. An empty target list counts as fulfilled. Once the requirement
    /// is complete, later calls return immediately, so this method raises OnRequirementComplete at
    /// most once.
    /// </summary>
    void CheckRequirementFulfilled(NPCEnum.NpcID npc)
    {
        if(questRequirementComplete)
        { return; }

        bool fulfilled = true;

        foreach(QuestTalkWithNPC_List t in TARGET_TALK_WITH_NPC)
        {
            if(CURRENT_TALK_WITH_NPC.Find(x => x.npc == t.npc) != null)
            {
                if(CURRENT_TALK_WITH_NPC.Find(x => x.npc == t.npc).talked)
                { continue; }
                else
                {
                    fulfilled = false;
                    break;
                }
            }
            fulfilled = false;
            break;
        }

        
        questRequirementComplete = fulfilled;
        if(questRequirementComplete)
        {
            OnRequirementComplete?.Invoke();
        }
    }

    /// <summary>
    /// Subscribing to a static event keeps this object reachable until RemoveQuestTrackerEvent
    /// runs, and each extra call adds another handler.
    /// </summary>
    public override void SetQuestTrackerEvent()
    {
        NpcInteractionUI.eventTalkQuestEnd += EventTalkToNPC;
    }

    public override void RemoveQuestTrackerEvent()
    {
        NpcInteractionUI.eventTalkQuestEnd -= EventTalkToNPC;
    }

    /// <summary>
    /// Event
    /// </summary>
    void EventTalkToNPC(NPCEnum.NpcID npc)
    {
        if(TARGET_TALK_WITH_NPC != null && TARGET_TALK_WITH_NPC.Count > 0)
        {
            UpdateQuest(npc);
        }
        return;
    }

    /// <summary>
    /// Marks the requirement complete and raises OnRequirementComplete without checking progress,
    /// even if it was already complete.
    /// </summary>
    public override void CheatFinishQuest()
    {
        questRequirementComplete = true;
        if(questRequirementComplete)
        {
            OnRequirementComplete?.Invoke();
        }
    }

    public bool GetCurrentNPCTalk(NPCEnum.NpcID npc)
    {
        if(TARGET_TALK_WITH_NPC.Find(x => x.GetNPC == npc) != null && CURRENT_TALK_WITH_NPC.Find(x => x.GetNPC == npc) != null 
            && CURRENT_TALK_WITH_NPC.Find(x => x.GetNPC == npc).talked)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns null once the NPC has been talked to, or when DIALOG_TALK_WITH_NPC has no entry for
    /// it.
    /// </summary>
    public DialogData GetNPCTalkDialog(NPCEnum.NpcID npc)
    {
        if(GetCurrentNPCTalk(npc))
        {
            return null;
        }
        return DIALOG_TALK_WITH_NPC.Find(x => x.GetNPC == npc)?.dialog;
    }
}
