/*
 * Builds the story as a flat, ordered list of quest and event nodes. It walks depth-first from an
 * opening event, following the links in each event's or quest's completion data, which are loaded
 * from Resources. A shared index marks the current node. TimelineProgress finds a reported ID,
 * moves the index past it, and notifies subscribers, one of which grants trust for a specific
 * event. TraverseTimelineSO repeats the walk into a fresh list without touching the shared state,
 * and differs in which quest completion data it follows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StoryTimelineManager
{
    /// <summary>
    /// Static state shared by the traversal and the progress tracking. The pools must be filled
    /// before the timeline is generated, because every node looks up its asset in them.
    /// </summary>
    public static ChemistEventEnum.ChemistEventID initialEvent;
    public static List<StoryTimeline> storyTimelines;
    public static List<QuestDataSO> questDataPool;
    public static List<ChemistEventSO> eventDataPool;
    public static int timelineIndex;

    /// <summary>
    /// Loads both pools, sets the opening event, builds the timeline, then subscribes the built-in
    /// handler and sets the index to the first node.
    /// </summary>
    public static void INIT()
    {
        questDataPool = Resources.LoadAll<QuestDataSO>("QuestDataSO").ToList();
        eventDataPool = Resources.LoadAll<ChemistEventSO>("EventDataSO").ToList();
        initialEvent = ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_OPENING_TRAIN_ARRIVE;
        GenerateTimelineStory();

        OnTimelineProgress += StoryProgressTime;

        RESET();
    }

    public static void RESET()
    {
        timelineIndex = 0;
    }

    public static event Action<string, bool> OnTimelineProgress;

    /// <summary>
    /// Only the social intro event has an effect: it raises trust by 100 unless the call is a
    /// retrace. The other listed IDs fall through with no effect.
    /// </summary>
    private static void StoryProgressTime(string timelineID, bool retrace = false)
    {
        if (timelineID == ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_OPENING_TRAIN_ARRIVE.ToString())
        {
        }
        else if (timelineID == ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_OPENING_POTIONHOUSE.ToString())
        {
        }
        else if (timelineID == ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_SOCIAL_INTRO_01.ToString())
        {
            if(!retrace)
                PlayerData.TrustUp(100);
        }
    }

    /// <summary>
    /// The list is rebuilt from scratch on each call. When the initial event is NONE it stays
    /// empty.
    /// </summary>
    public static void GenerateTimelineStory()
    {
        storyTimelines = new List<StoryTimeline>();
        if (initialEvent == ChemistEventEnum.ChemistEventID.NONE)
            return;

        TraverseTimeline(initialEvent.ToString());
    }

    /// <summary>
    /// The node type comes from the text before the first underscore. For example,
    /// EVENT_NEUTRAL_OPENING_TRAIN_ARRIVE is an EVENT, and any ID without a QUEST or EVENT prefix
    /// is ignored. A node is added before its asset is looked up, so IDs with no asset still appear
    /// as leaves. Successors are added after their parent, which gives the list a depth-first
    /// order. An ID reached by two paths is added twice.
    /// </summary>
    private static void TraverseTimeline(string timelineID)
    {
        var timelineType = timelineID.Split('_')[0] == "QUEST" ? StoryTimeline.TimelineType.QUEST : timelineID.Split('_')[0] == "EVENT" ? StoryTimeline.TimelineType.EVENT : StoryTimeline.TimelineType.NONE;

        if(timelineType == StoryTimeline.TimelineType.EVENT)
        {
            var newTimeline = new StoryTimeline();
            newTimeline.timelineType = timelineType;
            newTimeline.timelineID = timelineID;
            storyTimelines.Add(newTimeline);

            //try to get complete data
            var eventSO = eventDataPool.FirstOrDefault(x => x.chemistEventID == timelineID);
            if (eventSO == null)
                return;

            if (eventSO.completeDataSO != null) //the event got complete data to start next timeline
                GetChainFromComplete(eventSO.completeDataSO);
        }
        else if (timelineType == StoryTimeline.TimelineType.QUEST)
        {
            var newTimeline = new StoryTimeline();
            newTimeline.timelineType = timelineType;
            newTimeline.timelineID = timelineID;
            storyTimelines.Add(newTimeline);

            //try to get complete data
            var questSO = questDataPool.FirstOrDefault(x => x.questID == timelineID);
            if (questSO == null)
                return;

            // Pre-complete data takes precedence. Post-complete data is followed only when there
            // is none. Event requirements are walked after either.
            if (questSO.questPreCompleteData != null) //the event got complete data
                GetChainFromComplete(questSO.questPreCompleteData);
            else if(questSO.questPostCompleteData != null)
                GetChainFromComplete(questSO.questPostCompleteData);

            //some quest have event requirements
            if (questSO.GetQuestRequirementType == QuestEnum.QuestRequirementType.TRIGGER_EVENT)
                GetChainFromQuest(questSO);
        }
        else //the timeline is neither event nor quest
            return;
    }

    /// <summary>
    /// A non-empty next story trigger takes precedence and is followed only if it parses into the
    /// quest or event enum that matches its prefix. Otherwise, links are followed in a fixed order:
    /// chain event, quest event, each active event, then assigned quests. Active quests are used
    /// only when no assigned quests exist. IDs from these lists are not parsed here; unprefixed
    /// ones are dropped by TraverseTimeline.
    /// </summary>
    private static void GetChainFromComplete(CompleteDataSO complete)
    {
        if (complete.nextStoryTrigger != null && complete.nextStoryTrigger != "")
        {
            if (complete.nextStoryTrigger.Split('_')[0] == "QUEST")
            {
                ChemistQuestEnum.ChemistQuestID _questID;
                if (Enum.TryParse(complete.nextStoryTrigger, out _questID))
                    TraverseTimeline(_questID.ToString());
            }
            else
            {
                ChemistEventEnum.ChemistEventID _eventID;
                if (complete.nextStoryTrigger.Split('_')[0] == "EVENT" && Enum.TryParse(complete.nextStoryTrigger, out _eventID))
                    TraverseTimeline(_eventID.ToString());
            }
        }
        else
        {
            ChemistEventEnum.ChemistEventID eventID;

            //check chain event
            if (complete.GetChainEventID != ChemistEventEnum.ChemistEventID.NONE)
            {
                eventID = complete.GetChainEventID;
                TraverseTimeline(eventID.ToString());
            }

            //check quest event
            if (complete.GetQuestEventID != ChemistEventEnum.ChemistEventID.NONE)
            {
                eventID = complete.GetQuestEventID;
                TraverseTimeline(eventID.ToString());
            }

            //check event trigger
            if (complete.ActiveEventDetailList != null && complete.ActiveEventDetailList.Count > 0)
            {
                foreach (var triggerEventID in complete.ActiveEventDetailList)
                    TraverseTimeline(triggerEventID);
            }

            //check quest assignment
            if (complete.AssignQuestIDStackings != null && complete.AssignQuestIDStackings.Count > 0)
            {
                foreach (var questIDStacking in complete.AssignQuestIDStackings)
                    TraverseTimeline(questIDStacking.questID);
            }
            else
            if (complete.ActiveQuestIDStackings != null && complete.ActiveQuestIDStackings.Count > 0)
            {
                foreach (var questIDStacking in complete.ActiveQuestIDStackings)
                    TraverseTimeline(questIDStacking.questID);
            }
        }
    }

    /// <summary>
    /// Adds the events a quest requires as nodes after the quest's own completion chain.
    /// </summary>
    private static void GetChainFromQuest(QuestDataSO questSO)
    {
        if (questSO.questEventRequirement.TARGET_EVENT_TRIGGERED != null && questSO.questEventRequirement.TARGET_EVENT_TRIGGERED.Count > 0)
        {
            //by pass events required for quest
            foreach (var eventTriggered in questSO.questEventRequirement.TARGET_EVENT_TRIGGERED)
                TraverseTimeline(eventTriggered.eventID);
        }
    }

    //==== main logic process

    [HideInInspector]
    public static void TimelineProgress(string id, bool retrace = false)
    {
        //set value
        if (storyTimelines == null)
            return;

        // FindIndex returns the first matching node, so for an ID present twice the earlier
        // position sets the index. An unknown ID leaves the index unchanged and notifies no one.
        var runningIndex = storyTimelines.FindIndex(x => x.timelineID == id);
        if (runningIndex != -1)
        {
            // With a match at index 2, the index becomes 3, so GetCurrentTimeline reports the node
            // after the one just completed.
            timelineIndex = runningIndex + 1;

            if (OnTimelineProgress != null)
            {
                // Handlers are called one at a time in subscription order. DynamicInvoke wraps any
                // exception a handler throws in a TargetInvocationException.
                foreach (Delegate d in OnTimelineProgress.GetInvocationList())
                    d.DynamicInvoke(id, retrace);
            }
        }
    }


    /// <summary>
    /// Returns an empty string when no timeline exists or when progress has passed the last node.
    /// For example, with five nodes and index 5 the result is empty.
    /// </summary>
    public static string GetCurrentTimeline
    {
        get
        {
            if (storyTimelines == null || storyTimelines.Count == 0)
                return "";

            if (timelineIndex >= storyTimelines.Count)
                return "";

            return storyTimelines[timelineIndex].timelineID;
        }
    }

    #region RESULTANT OPERATION

    /// <summary>
    /// Reloads either pool when it is null or empty, so this works even before INIT. The result is
    /// a new list and the shared timeline is left unchanged.
    /// </summary>
    [HideInInspector]
    public static List<StoryTimeline> TraverseTimelineSO(string timelineID)
    {
        List<StoryTimeline> result = new List<StoryTimeline>();

        if (questDataPool == null || questDataPool.Count == 0)
            questDataPool = Resources.LoadAll<QuestDataSO>("QuestDataSO").ToList();
        if (eventDataPool == null || eventDataPool.Count == 0)
            eventDataPool = Resources.LoadAll<ChemistEventSO>("EventDataSO").ToList();
        
        TraverseSO(timelineID, ref result);

        return result;
    }

    private static void TraverseSO(string timelineID, ref List<StoryTimeline> result)
    {
        var timelineType = timelineID.Split('_')[0] == "QUEST" ? StoryTimeline.TimelineType.QUEST : timelineID.Split('_')[0] == "EVENT" ? StoryTimeline.TimelineType.EVENT : StoryTimeline.TimelineType.NONE;

        if (timelineType == StoryTimeline.TimelineType.EVENT)
        {
            var newTimeline = new StoryTimeline();
            newTimeline.timelineType = timelineType;
            newTimeline.timelineID = timelineID;
            result.Add(newTimeline);

            //try to get complete data
            var eventSO = eventDataPool.FirstOrDefault(x => x.chemistEventID == timelineID);
            if (eventSO == null)
                return;

            if (eventSO.completeDataSO != null) //the event got complete data to start next timeline
                GetChainFromSOComplete(eventSO.completeDataSO, ref result);
        }
        else if (timelineType == StoryTimeline.TimelineType.QUEST)
        {
            var newTimeline = new StoryTimeline();
            newTimeline.timelineType = timelineType;
            newTimeline.timelineID = timelineID;
            result.Add(newTimeline);

            //try to get complete data
            var questSO = questDataPool.FirstOrDefault(x => x.questID == timelineID);
            if (questSO == null)
                return;

            // Unlike TraverseTimeline, only post-complete data is followed here, so pre-complete
            // links are not part of this result.
            if (questSO.questPostCompleteData != null) //the event got complete data
                GetChainFromSOComplete(questSO.questPostCompleteData, ref result);

            //some quest have event requirements
            if (questSO.GetQuestRequirementType == QuestEnum.QuestRequirementType.TRIGGER_EVENT)
                GetChainFromSOQuest(questSO, ref result);
        }
        else //the timeline is neither event nor quest
            return;
    }

    /// <summary>
    /// Follows the same link precedence as GetChainFromComplete but appends into the caller's
    /// result list.
    /// </summary>
    private static void GetChainFromSOComplete(CompleteDataSO complete, ref List<StoryTimeline> result)
    {
        if (complete.nextStoryTrigger != null && complete.nextStoryTrigger != "")
        {
            if (complete.nextStoryTrigger.Split('_')[0] == "QUEST")
            {
                ChemistQuestEnum.ChemistQuestID _questID;
                if (Enum.TryParse(complete.nextStoryTrigger, out _questID))
                    TraverseSO(_questID.ToString(), ref result);
            }
            else
            {
                ChemistEventEnum.ChemistEventID _eventID;
                if (complete.nextStoryTrigger.Split('_')[0] == "EVENT" && Enum.TryParse(complete.nextStoryTrigger, out _eventID))
                    TraverseSO(_eventID.ToString(), ref result);
            }
        }
        else
        {
            ChemistEventEnum.ChemistEventID eventID;

            //check chain event
            if (complete.GetChainEventID != ChemistEventEnum.ChemistEventID.NONE)
            {
                eventID = complete.GetChainEventID;
                TraverseSO(eventID.ToString(), ref result);
            }

            //check quest event
            if (complete.GetQuestEventID != ChemistEventEnum.ChemistEventID.NONE)
            {
                eventID = complete.GetQuestEventID;
                TraverseSO(eventID.ToString(), ref result);
            }

            //check event trigger
            if (complete.ActiveEventDetailList != null && complete.ActiveEventDetailList.Count > 0)
            {
                foreach (var triggerEventID in complete.ActiveEventDetailList)
                    TraverseSO(triggerEventID, ref result);
            }

            //check quest assignment
            if (complete.AssignQuestIDStackings != null && complete.AssignQuestIDStackings.Count > 0)
            {
                foreach (var questIDStacking in complete.AssignQuestIDStackings)
                    TraverseSO(questIDStacking.questID, ref result);
            }
            else
            if (complete.ActiveQuestIDStackings != null && complete.ActiveQuestIDStackings.Count > 0)
            {
                foreach (var questIDStacking in complete.ActiveQuestIDStackings)
                    TraverseSO(questIDStacking.questID, ref result);
            }
        }
    }

    private static void GetChainFromSOQuest(QuestDataSO questSO, ref List<StoryTimeline> result)
    {
        if (questSO.questEventRequirement.TARGET_EVENT_TRIGGERED != null && questSO.questEventRequirement.TARGET_EVENT_TRIGGERED.Count > 0)
        {
            //by pass events required for quest
            foreach (var eventTriggered in questSO.questEventRequirement.TARGET_EVENT_TRIGGERED)
                TraverseSO(eventTriggered.eventID, ref result);
        }
    }
    #endregion RESULTANT OPERATION
}

//a node of story timeline
[Serializable]
public class StoryTimeline
{
    public TimelineType timelineType;

    [HideInInspector]
    public string timelineID;

    /// <summary>
    /// Parses the stored ID into the quest enum and returns NONE when it does not parse. The setter
    /// stores the enum name. GetEventID below works the same way with the event enum.
    /// </summary>
    public ChemistQuestEnum.ChemistQuestID GetQuestID
    {
        get
        {
            ChemistQuestEnum.ChemistQuestID _id;
            if (Enum.TryParse(timelineID, out _id))
                return _id;
            return ChemistQuestEnum.ChemistQuestID.NONE;
        }

        set
        {
            timelineID = value.ToString();
        }
    }

    public ChemistEventEnum.ChemistEventID GetEventID
    {
        get
        {
            ChemistEventEnum.ChemistEventID _id;
            if (Enum.TryParse(timelineID, out _id))
                return _id;
            return ChemistEventEnum.ChemistEventID.NONE;
        }

        set
        {
            timelineID = value.ToString();
        }
    }

    /// <summary>
    /// NONE is what the prefix check yields for IDs starting with neither QUEST nor EVENT. Neither
    /// traversal adds such IDs as nodes.
    /// </summary>
    public enum TimelineType
    {
        NONE,
        QUEST,
        EVENT
    }
}
