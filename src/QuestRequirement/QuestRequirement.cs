/*
 * Base for quest requirement types. It holds the owning quest ID, the completion flag and the
 * OnRequirementComplete callback, and offers virtual hooks that subclasses override as needed. The
 * parameterless UpdateQuest and CheckQuestComplete find the owning quest by the ID stored in INIT,
 * so INIT has to run first. Each CloneData overload is tied to one concrete type, so a subclass
 * overrides the overload for its own type and the others do nothing.
 */
using Sirenix.OdinInspector;

[System.Serializable]
public class QuestRequirement
{
    protected ChemistQuestEnum.ChemistQuestID questID;
    protected QuestEnum.QuestRequirementType questRequirementType;
    protected bool questRequirementComplete;
    /// <summary>
    /// Subclasses invoke this when their completion check marks the requirement complete, and from
    /// CheatFinishQuest.
    /// </summary>
    public System.Action OnRequirementComplete;

    protected QuestRequirementChecker questRequirementChecker;

    public virtual void INIT(ChemistQuestEnum.ChemistQuestID _questID)
    {
        questID = _questID;
    }

    public virtual void LOAD(QuestData quest)
    {
    }

    #region "EVENT"
    //EVENT
    public virtual void SetQuestTrackerEvent()
    {

    }
    public virtual void RemoveQuestTrackerEvent()
    {

    }

    public virtual void CloneData(QuestKillRequirement data)
    {

    }
    public virtual void CloneData(QuestCollectRequirement data)
    {

    }
    public virtual void CloneData(QuestTalkRequirement data)
    {

    }
    public virtual void CloneData(QuestEventRequirement data)
    {

    }
    public virtual void CloneData(QuestProgressRequirement data)
    {

    }
    public virtual void CloneData(QuestDeliveryRequirement data)
    {

    }

    #endregion

    #region "UPDATE"
    public virtual void UpdateQuest(MonsterEnum.MonsterID monster)
    {
    }
    public virtual void UpdateQuest(NPCEnum.NpcID npc)
    {
    }
    public virtual void UpdateQuest(ItemEnum.ItemID item)
    {
    }
    public virtual void UpdateQuest(NPCEnum.NpcID npc, ItemEnum.ItemID item)
    {
    }
    public virtual void UpdateQuest(ChemistEventEnum.ChemistEventID eventID)
    {
    }
    /// <summary>
    /// A quest that cannot be found is ignored. Subclasses call this after their own progress step,
    /// so the quest refreshes even when nothing changed.
    /// </summary>
    public virtual void UpdateQuest()
    {
        QuestData quest = QuestDataManager.GET_QUEST_BY_ID(this.questID);
        if(quest!=null)
            quest.OnQuestUpdate();
    }

    #endregion






    public virtual void CheatFinishQuest()
    {

    }

    #region "QUEST UI"
    public virtual void SetQuestRequirementDetail(QuestRequirementChecker _detail)
    {
        this.questRequirementChecker = _detail;
    }
    public virtual void SetQuestRequirementDetail(string _prefix, string _text)
    {

    }
    #endregion

    public virtual void CheckQuestComplete()
    {
        QuestData quest = QuestDataManager.GET_QUEST_BY_ID(this.questID);
        if (quest != null)
            quest.CheckQuestDataState();
    }

    /// <summary>
    /// Reports only the stored flag, which is set by subclass checks or CheatFinishQuest.
    /// </summary>
    public bool GetIsFulfilled
    {
        get
        {
            return questRequirementComplete;
        }
    }
}

[System.Serializable]
public class QuestRequirementChecker
{
    public bool complete;
    public string requirementText;
    public string prefixText = "";

}
