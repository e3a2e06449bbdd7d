/*
 * Tracks which NPCs have received a delivery and marks the requirement complete once every NPC
 * listed in TARGET_DELIVERY has one. UpdateQuest records each NPC once in CURRENT_DELIVERY and
 * then re-runs the completion check. That check sets questRequirementComplete and fires
 * OnRequirementComplete when every target NPC is recorded. CloneData deep-copies the target lists
 * into another instance and gives it empty progress. QuestDeliveryList and QuestDeliveryItem store
 * NPC and item IDs as strings and parse them into enum values on every read, using NONE or EMPTY
 * when parsing fails.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class QuestDeliveryRequirement : QuestRequirement
{
    /// <summary>
    /// NPCs already delivered to. UpdateQuest adds an NPC only if it is absent, so each NPC appears
    /// at most once.
    /// </summary>
    [HideInInspector] public List<NPCEnum.NpcID> CURRENT_DELIVERY;
    public List<QuestDeliveryList> TARGET_DELIVERY;

    public override void UpdateQuest(NPCEnum.NpcID npc)
    {
        // A repeat delivery still reaches the completion check below, which returns at once when
        // the requirement is already complete.
        if (CURRENT_DELIVERY.Contains(npc) == false)
        {
            CURRENT_DELIVERY.Add(npc);
        }
        CheckRequirementFulfilled();
    }
    
    /// <summary>
    /// Builds new list and item objects, so editing the clone's targets leaves this instance's
    /// targets unchanged. The clone always starts with no delivered NPCs, whatever this instance
    /// has recorded.
    /// </summary>
    public override void CloneData(QuestDeliveryRequirement _target)
    {
        _target.questRequirementComplete = this.questRequirementComplete;
        _target.questRequirementType = this.questRequirementType;
        _target.TARGET_DELIVERY = new List<QuestDeliveryList>();
        foreach (QuestDeliveryList q in this.TARGET_DELIVERY)
        {
            QuestDeliveryList l = new QuestDeliveryList();
            l.npcID = q.npcID;
            l.deliveryItemList = new List<QuestDeliveryItem>();
            foreach(QuestDeliveryItem item in q.deliveryItemList)
            {
                QuestDeliveryItem itemReward = new QuestDeliveryItem();
                itemReward.itemID = item.itemID;
                itemReward.count = item.count;
                l.deliveryItemList.Add(itemReward);
            }
            _target.TARGET_DELIVERY.Add(l);
        }
        _target.CURRENT_DELIVERY = new List<NPCEnum.NpcID>();
    }

    /// <summary>
    /// Only the presence of each target NPC is checked, not items or counts. Example: with targets
    /// A and B and only A recorded, the result is false; after B it is true and the callback fires,
    /// and the early return stops it firing again on later calls. If TARGET_DELIVERY is empty, the
    /// loop never runs and the first update completes the requirement.
    /// </summary>
    private void CheckRequirementFulfilled()
    {
        if (questRequirementComplete) { return; }
        //check if fulfilled
        bool isFulfilled = true;

        foreach (QuestDeliveryList q in this.TARGET_DELIVERY)
        {
            // An entry whose npcID string fails to parse is looked up as NONE, so it counts as
            // delivered only if NONE was recorded.
            if (CURRENT_DELIVERY.Contains(q.GetNpcID) == false)
            { isFulfilled = false; break; }
        }

        this.questRequirementComplete = isFulfilled;

        if (this.questRequirementComplete)
        {
            if (OnRequirementComplete != null)
                OnRequirementComplete();
        }
    }

    public override void SetQuestTrackerEvent()
    {
        foreach (QuestDeliveryList q in this.TARGET_DELIVERY)
        {
        }
    }

    public override void RemoveQuestTrackerEvent()
    {
    }

    private void EventItemDelivery(NPCEnum.NpcID npc) //Item NPC
    {
        if (TARGET_DELIVERY != null && TARGET_DELIVERY.Count>0)
        {
            UpdateQuest(npc);
        }
    }


    private void EventItemDelivery(ChemistQuestEnum.ChemistQuestID _questID) //Item Quest
    {
        if (OnRequirementComplete != null)
            OnRequirementComplete();
    }

    /// <summary>
    /// Returns every entry for the NPC in list order, which may be several entries. With no match
    /// it returns an empty list, never null.
    /// </summary>
    public List<QuestDeliveryList> GetDeliveryList(NPCEnum.NpcID _npcID)
    {
        List<QuestDeliveryList> rewards = new List<QuestDeliveryList>();
        for(int i=0; i<this.TARGET_DELIVERY.Count; i++)
        {
            if (this.TARGET_DELIVERY[i].GetNpcID == _npcID)
                rewards.Add(this.TARGET_DELIVERY[i]);
        }
        return rewards;
    }
    
    /// <summary>
    /// Each target NPC goes through UpdateQuest, so completion uses the same check and callback as
    /// a real delivery.
    /// </summary>
    public override void CheatFinishQuest()
    {
        foreach (NPCEnum.NpcID q in TARGET_DELIVERY.Select(x => x.GetNpcID))
        {
            UpdateQuest(q);
        }
    }

    public List<ItemEnum.ItemID> GetTargetItemList(NPCEnum.NpcID npc)
    {
        // Only the first entry for the NPC is used. When there is no match the method returns
        // null, and items whose ID fails to parse appear as EMPTY.
        QuestDeliveryList q = this.TARGET_DELIVERY.Find(x=> x.GetNpcID==npc);
        if (q == null)
            return null;
        return q.deliveryItemList.Select(x => x.GetItemID).ToList();
    }

    public bool IsNpcInvolve(NPCEnum.NpcID _npcID)
    {
        bool _isInvolve = false;
        for (int i = 0; i < this.TARGET_DELIVERY.Count; i++)
        {
            if (this.TARGET_DELIVERY[i].GetNpcID == _npcID)
            { _isInvolve = true; break; }
        }
        return _isInvolve;
    }
}

[System.Serializable]
public class QuestDeliveryList
{
    public string npcID;
    public List<QuestDeliveryItem> deliveryItemList;

    public NPCEnum.NpcID GetNpcID
    {
        get
        {
            NPCEnum.NpcID item;
            if (System.Enum.TryParse(this.npcID, out item))
                return item;
            return NPCEnum.NpcID.NONE;
        }
    }

    /// <summary>
    /// Builds text such as "2x Name, 1x Name" from each item's count and colored name, with no
    /// separator after the last item. An empty item list gives an empty string. Each item's data is
    /// copied into a fresh ItemData before its name is read.
    /// </summary>
    public string GetDeliveryReq
    {
        get
        {
            string item="";
            string text = "";
            for (int i = 0; i < this.deliveryItemList.Count; i++)
            {
                ItemData tempData = new ItemData();
                tempData.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(this.deliveryItemList[i].GetItemID));
                text = deliveryItemList[i].count.ToString() + "x " + tempData.itemNameWithColor;
                if (i != deliveryItemList.Count-1)
                    text += ", ";
                item += text;
            }
            return item;
        }
    }
}

[System.Serializable]
public class QuestDeliveryItem
{
    public string itemID;
    public int count;

    public  ItemEnum.ItemID GetItemID
    {
        get
        {
            ItemEnum.ItemID item;
            if (System.Enum.TryParse(this.itemID, out item))
                return item;
            return ItemEnum.ItemID.EMPTY;

        }
    }
}
